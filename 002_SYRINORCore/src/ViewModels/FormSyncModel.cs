/*
 * Pairs a workflow Form with its form id and with long transaction and routing ids, for one sync
 * step.
 */
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.ViewModels
{
    #region class FormSyncModel

    public class FormSyncModel
    {

        #region Public Properties

        public int FormId { get; set; }
        public long TransactionId { get; set; }
        public long RoutingId { get; set; }
        public Form Form { get; set; }

        #endregion
    }

    #endregion
}
