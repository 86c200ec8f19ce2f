/*
 * Row for managing one integration: status, description, references, process and activity details,
 * last update time, last error and data as text.
 */
using System;

namespace SYRINOR.Core.DTO
{
    public class IntegrationManagementItem
    {
        public long IntegrationId { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        public string MultiReference { get; set; }
        public string DocumentNumber { get; set; }
        public string ProcessName { get; set; }
        public string ActivityName { get; set; }
        public int ActivityTypeId { get; set; }
        public string ActivityTypeName { get; set; }
        /// <summary>
        /// Not nullable, so a row never given a time holds DateTime.MinValue.
        /// </summary>
        public DateTime WhenUpdated { get; set; }
        public string LastError { get; set; }
        public string Data { get; set; }
    }
}
