/*
 * Configures where files for a transaction type, process and form are placed: a library name and
 * path, a content type and the field used for folders, all under the FileStoreSetup named by
 * FileStoreSetupId.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Workflow;
using System.Collections.Generic;

namespace SYRINOR.Core.Models
{
    public class FileStoreMapping : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return FileStoreMappingId;
            }
            set {
                FileStoreMappingId = value;
            }
        }
        public int FileStoreMappingId { get; set; }
        public int FileStoreSetupId { get; set; }
        public int TransactionTypeId { get; set; }
        public int ProcessId { get; set; }
        public int FormId { get; set; }
        public string LibraryName { get; set; }
        public string LibraryPath { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// Holds the name of a field as text rather than as a field id.
        /// </summary>
        public string FieldForFolder { get; set; }
        public int TenantId { get; set; }
        public virtual TransactionType TransactionType { get; set; }
        public virtual Process Process { get; set; }
        public virtual Form Form { get; set; }
        public virtual IEnumerable<Tenant> Tenant { get; set; }
        /// <summary>
        /// Field mappings whose FileStoreMappingId matches this mapping's id; virtual and null
        /// until assigned.
        /// </summary>
        public virtual IEnumerable<FileStoreFieldMapping> FileStoreFieldMappings { get; set; }
    }
}
