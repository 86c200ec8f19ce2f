/*
 * Describes a blob storage entry for one tenant, with the subscription, resource group and token
 * values all stored as plain strings.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class BlobStorage : ModelAuditBase<int>
    {
        /// <summary>
        /// Id is an alias of BlobStorageId, so setting either one changes both.
        /// </summary>
        public override int Id {
            get {
                return BlobStorageId;
            }
            set {
                BlobStorageId = value;
            }
        }
        public int BlobStorageId { get; set; }
        public string BlobStorageName { get; set; }
        public int TenantId { get; set; }
        public string SubscriptionId {  get; set; }
        public string ResourceGroupId { get; set; }
        public string Token { get; set; }
    }
}
