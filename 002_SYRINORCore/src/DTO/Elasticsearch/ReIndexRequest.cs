/*
 * Request object made of independent boolean switches, one per kind of indexed record, plus
 * optional filters that narrow which documents are involved. All flags default to false, the
 * filter collections to null and the dates to null, so an empty request selects nothing and
 * filters nothing.
 */
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class ReIndexRequest
    {
        /// <summary>
        /// Every MustReIndex flag is separate; setting several in one request is allowed.
        /// </summary>
        public bool MustReIndexApps { get; set; }
        public bool MustReIndexDataFilters { get; set; }
        public bool MustReIndexDataSources { get; set; }
        public bool MustReIndexEvents { get; set; }
        public bool MustReIndexForms { get; set; }
        public bool MustReIndexLocalData { get; set; }
        public bool MustReIndexMenuItems { get; set; }
        public bool MustReIndexNotificationTemplates { get; set; }
        public bool MustReIndexOrgStructures { get; set; }
        public bool MustReIndexProcesss { get; set; }
        public bool MustReIndexQueries { get; set; }
        public bool MustReIndexReports { get; set; }
        public bool MustReIndexRoles { get; set; }
        public bool MustReIndexSchedules { get; set; }
        public bool MustReIndexSecurityGroups { get; set; }
        public bool MustReIndexTenants { get; set; }
        public bool MustReIndexTransactionTables { get; set; }
        public bool MustReIndexTransactionTypes { get; set; }
        public bool MustReIndexUsers { get; set; }
        public bool MustReIndexVirtualData { get; set; }
        public bool MustReIndexWorkflows { get; set; }
        /// <summary>
        /// Null means no document-number filter, while an empty sequence is a distinct value left
        /// for the consumer to interpret.
        /// </summary>
        public IEnumerable<string> DocumentNumbers { get; set; }
        /// <summary>
        /// Start and end are independently nullable, so the range may be open at either side.
        /// </summary>
        public DateTime? DocumentStartDate { get; set; }
        public DateTime? DocumentEndDate { get; set; }
        /// <summary>
        /// Integer ids, unlike the long RecordId values used by the document classes.
        /// </summary>
        public IEnumerable<int> TransactionTypeIds { get; set; }
        public bool MustReIndexXmlMappings { get; set; }
    }
}
