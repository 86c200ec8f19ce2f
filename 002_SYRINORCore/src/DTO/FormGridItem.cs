/*
 * Extends a workflow form with the updating user's name and the transaction type name for grid
 * rows.
 */
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.DTO
{
    public class FormGridItem : Form
    {
        public string WhoUpdatedUserName { get; set; }
        public string TransactionTypeName { get; set; }
    }
}
