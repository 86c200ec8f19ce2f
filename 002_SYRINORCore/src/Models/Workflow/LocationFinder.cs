/*
 * Sets which column gives the display text of a location finder for one field. LocationFinderId is
 * shared with the base Id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class LocationFinder : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return LocationFinderId; }
            set { LocationFinderId = value; }
        }
        public long LocationFinderId { get; set; }
        public long FieldId { get; set; }
        public string ColumnForText { get; set; }
        #endregion
    }
}
