/*
 * Ties a tenant's file storage to a source by SourceId, and holds the FileStoreMappings that carry
 * this setup's id.
 */
using SYRINOR.Core.Common;
using System.Collections.Generic;

namespace SYRINOR.Core.Models
{
    public class FileStoreSetup : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return FileStoreSetupId;
            }
            set {
                FileStoreSetupId = value;
            }
        }

        public int FileStoreSetupId { get; set; }
        public int SourceId { get; set; }
        public int TenantId { get; set; }
        public virtual Source Source { get; set; }
        public virtual IEnumerable<Tenant> Tenant { get; set; }
        /// <summary>
        /// Mappings for this setup; each FileStoreMapping names it through FileStoreSetupId.
        /// </summary>
        public virtual IEnumerable<FileStoreMapping> FileStoreMappings { get; set; }
    }
}
