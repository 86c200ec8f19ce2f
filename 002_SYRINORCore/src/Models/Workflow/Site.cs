/*
 * Holds a site's name and description, keyed by SiteId, which the Id override reads and writes as
 * the base key.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class Site : ModelAuditBase<int>
    {
        #region Table Properties
        public override int Id
        {
            get { return SiteId; }
            set { SiteId = value; }
        }
        public int SiteId { get; set; }
        public string SiteName { get; set; }
        public string SiteDescription { get; set; }
        #endregion
    }
}
