/*
 * Defines a local data table: its internal table name, which of create, edit and delete are
 * allowed, its fields, and the roles linked to it.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Workflow;
using System.Collections.Generic;

namespace SYRINOR.Core.Models
{
    public class LocalData : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return LocalDataId;
            }
            set {
                LocalDataId = value;
            }
        }

        public int LocalDataId { get; set; }
        public string LocalDataName { get; set; }
        public string LocalDataDescription { get; set; }
        public string InternalTableName { get; set; }
        /// <summary>
        /// These permission flags default to false, so a new definition allows none of the three
        /// until they are set.
        /// </summary>
        public bool AllowCreate { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowEdit { get; set; }
        /// <summary>
        /// Not virtual, unlike the members below; each item links back by LocalDataId.
        /// </summary>
        public IEnumerable<LocalDataField> LocalDataFields { get; set; }
        public IEnumerable<LocalDataRole> LocalDataRoles { get; set; }


        //To be loaded
        public virtual User WhoUpdatedUser { get; set; }
        public virtual Source Source { get; set; }
    }
}
