/*
 * Names a data set for one tenant and links it to a query by QueryId; Id reads and writes
 * DataSetId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class DataSet : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return DataSetId;
            }
            set {
                DataSetId = value;
            }
        }
        public int DataSetId { get; set; }
        public string DataSetName { get; set; }
        public int QueryId { get; set; }
        public int TenantId { get; set; }
    }
}
