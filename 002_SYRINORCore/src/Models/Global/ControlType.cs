/*
 * Control type id and name, with the inherited Id mapped straight onto ControlTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ControlType : ModelBase<int>
    {
        public override int Id
        {
            get { return ControlTypeId; }
            set { ControlTypeId = value; }
        }

        public int ControlTypeId { get; set; }
        public string ControlTypeName { get; set; }
    }
}
