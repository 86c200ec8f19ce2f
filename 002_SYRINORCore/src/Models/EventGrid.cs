/*
 * Holds the settings that locate an event grid for one tenant: subscription, resource group,
 * resource name and type, domain and topic names, API version, scope and a subscription id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class EventGrid: ModelAuditBase<int>
    {
        public override int Id {
            get {
                return EventGridId;
            }
            set {
                EventGridId = value;
            }
        }
        public int EventGridId { get; set; }
        public string EventGridName { get; set; }
        public int TenantId { get; set; }
        public string SubscriptionId { get; set; }
        public string ResourceGroupName { get; set; }
        public string ResourceName { get; set; }
        public string ResourceType { get; set; }
        public string DomainName { get; set; }
        public string DomainTopicName { get; set; }
        public string TopicName { get; set; }
        public string TopicTypeName{ get; set; }
        public string ApiVersion { get; set; }
        public string Scope { get; set; }
        /// <summary>
        /// This is stored apart from SubscriptionId above, so the two values need not match.
        /// </summary>
        public string EventGridSubscriptionId { get; set; }
    }
}
