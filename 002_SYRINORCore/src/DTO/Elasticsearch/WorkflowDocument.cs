/*
 * Describes a routed workflow item as stored in a per-tenant search index, with explicit JSON
 * names so serialized field names stay stable if a property is renamed. It turns an indexed item
 * into the shared SearchResult shape, and it builds the create-index request whose settings and
 * analyzers this document's mapping relies on. A small Users type carries the ids of users
 * attached to an item. Id from the audit base class and RecordId are one value, so assigning
 * either updates both.
 */
using SYRINOR.Core.Common;
using Nest;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class WorkflowDocument : ModelAuditBase<long>
    {
        /// <summary>
        /// Redirects the base class's Id to RecordId so base-class code and the serialized
        /// "recordId" field read and write the same number.
        /// </summary>
        public override long Id
        {
            get { return RecordId; }
            set { RecordId = value; }
        }

        /// <summary>
        /// Lower camel-case JSON names are set explicitly on each property; the Users and Sites
        /// arrays below are the exceptions and serialize with capitalized names.
        /// </summary>
        [JsonProperty("recordId")]
        public long RecordId { get; set; }

        [JsonProperty("documentNo")]
        public string DocumentNo { get; set; }

        [JsonProperty("urgency")]
        public string Urgency { get; set; }

        [JsonProperty("urgencyIndicator")]
        public int UrgencyIndicator { get; set; }

        [JsonProperty("documentDate")]
        public DateTime DocumentDate { get; set; }

        [JsonProperty("transactionName")]
        public string TransactionName { get; set; }

        [JsonProperty("process")]
        public string Process { get; set; }

        [JsonProperty("currentActivity")]
        public string CurrentActivity { get; set; }

        [JsonProperty("currentRoles")]
        public string CurrentRoles { get; set; }

        [JsonProperty("currentUsers")]
        public string CurrentUsers { get; set; }

        [JsonProperty("transactionType")]
        public string TransactionType { get; set; }

        [JsonProperty("lastAction")]
        public string LastAction { get; set; }

        [JsonProperty("routingStatus")]
        public string RoutingStatus { get; set; }

        [JsonProperty("originator")]
        public string Originator { get; set; }

        [JsonProperty("bCardOriginator")]
        public string BCardOriginator { get; set; }

        [JsonProperty("updatedBy")]
        public string UpdatedBy { get; set; }

        [JsonProperty("bCardUpdatedBy")]
        public string BCardUpdatedBy { get; set; }
        
        [JsonProperty("updatedDate")]
        public DateTime UpdatedDate { get; set; }

        [JsonProperty("integrationStatus")]
        public string IntegrationStatus { get; set; }

        [JsonProperty("processId")]
        public long ProcessId { get; set; }

        [JsonProperty("activityId")]
        public long ActivityId { get; set; }

        [JsonProperty("routingId")]
        public long RoutingId { get; set; }

        [JsonProperty("formId")]
        public long FormId { get; set; }

        [JsonProperty("transactionTypeId")]
        public long TransactionTypeId { get; set; }

        [JsonProperty("transactionId")]
        public long TransactionId { get; set; }

        [JsonProperty("urgencyColorCode")]
        public string UrgencyColorCode { get; set; }

        [JsonProperty("canReAllocate")]
        public string CanReAllocate { get; set; }

        /// <summary>
        /// Nested array of objects that each carry only a UserId; a null array simply leaves the
        /// field absent or null in the document.
        /// </summary>
        [JsonProperty("Users")]
        public Users[] Users { get; set; }


        /// <summary>
        /// Five numbered name/value pairs with the same layout as SearchFieldResults, so slot N's
        /// value and name must stay in step.
        /// </summary>
        [JsonProperty("searchField1Value")]
        public string SearchField1Value { get; set; }
        [JsonProperty("searchField2Value")]
        public string SearchField2Value { get; set; }
        [JsonProperty("searchField3Value")]
        public string SearchField3Value { get; set; }
        [JsonProperty("searchField4Value")]
        public string SearchField4Value { get; set; }
        [JsonProperty("searchField5Value")]
        public string SearchField5Value { get; set; }
        [JsonProperty("searchField1Name")]
        public string SearchField1Name { get; set; }
        [JsonProperty("searchField2Name")]
        public string SearchField2Name { get; set; }
        [JsonProperty("searchField3Name")]
        public string SearchField3Name { get; set; }
        [JsonProperty("searchField4Name")]
        public string SearchField4Name { get; set; }
        [JsonProperty("searchField5Name")]
        public string SearchField5Name { get; set; }
        [JsonProperty("link")]
        public string Link { get; set; }

        /// <summary>
        /// Site entries of the same type that Site builds from its comma-separated list, stored
        /// under the "Sites" key.
        /// </summary>
        [JsonProperty("Sites")]
        public List<ElasticsearchSites> Sites { get; set; }

        /// <summary>
        /// The title falls back to empty for a null DocumentNo. The path always starts with a
        /// slash: Link "workflow/form?id=5" gives "/workflow/form?id=5", and a null Link gives "/".
        /// Both dates use the current culture's format.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.DocumentNo ?? "",
                CategoryResultPath = "/" + this.Link,
                ResultKey = this.RecordId,
                Info01 = this.Process,
                Info02 = this.DocumentDate.ToString(),
                Info03 = this.TransactionName,
                Info04 = this.UpdatedDate.ToString(),
                Indicator = "1",
            };
        }

        /// <summary>
        /// Builds a request for an index named after the tenant; it does not send it. A null
        /// tenantIdentifier throws on ToLower before anything is built.
        /// </summary>
        public CreateIndexDescriptor CreateIndex(string tenantIdentifier)
        {
            // Index names must be lowercase in Elasticsearch, so "Tenant1" becomes
            // "tenant1-work-workflow". The index uses one shard and no replicas. The custom
            // analyzer keeps the whole value as a single keyword token and lowercases it, so
            // matching on the three overridden text fields works on the full value,
            // case-insensitively, rather than on separate words. AutoMap infers the other fields,
            // and the Properties calls then replace the mappings for those three.
            return new CreateIndexDescriptor(tenantIdentifier.ToLower() + "-work-workflow") //use tenant id from current session
                .Settings(s => s.NumberOfShards(1).NumberOfReplicas(0)
                .Analysis(a => a.Analyzers(an => an.Custom("analyzer_startswith", sa => sa.Tokenizer("keyword").Filters("lowercase")))))
                .Map<WorkflowDocument>(doc => doc.AutoMap()
                .Properties(p => p
                .Text(t => t.Name(n => n.TransactionName).Analyzer("analyzer_startswith"))
                .Text(t => t.Name(n => n.Urgency).Analyzer("analyzer_startswith"))
                .Text(t => t.Name(n => n.CurrentActivity).Analyzer("analyzer_startswith"))));
        }
    }

    /// <summary>
    /// Minimal element type for WorkflowDocument.Users, serialized with a capitalized "UserId" key.
    /// </summary>
    public class Users
    {
        [JsonProperty("UserId")]
        public long UserId { get; set; }
    }
}
