/*
 * Defines a named filter for one tenant that ties a data set, a source and a role together with a
 * list of filter items.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Workflow;
using System.Collections.Generic;

namespace SYRINOR.Core.Models
{
    public class DataFilter : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return DataFilterId;
            }
            set {
                DataFilterId = value;
            }
        }
        public int DataFilterId { get; set; }
        public string DataFilterName { get; set; }
        public string DataFilterDescription { get; set; }
        public int TenantId { get; set; }
        public int DataSetId { get; set; }
        public int SourceId { get; set; }
        public int RoleId { get; set; }
        /// <summary>
        /// Items of this filter; each DataFilterItem names its filter through DataFilterId and also
        /// carries its own TenantId.
        /// </summary>
        public virtual List<DataFilterItem> DataFilterItemList { get; set; }
        /// <summary>
        /// Navigation objects for the id fields above; they are virtual and stay null until
        /// something assigns them.
        /// </summary>
        public virtual Source Source { get; set; }
        public virtual DataSet DataSet { get; set; }
        public virtual Role Role { get; set; }
        public virtual Tenant Tenant { get; set; }
    }
}
