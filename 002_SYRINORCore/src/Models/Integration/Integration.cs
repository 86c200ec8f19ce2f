/*
 * Tracks one integration run under a long IntegrationId, linking its source, payload, result,
 * status and error list. A run is finished through Complete or Fail, each setting
 * IntegrationStatusId from IntegrationStatusEnum; neither checks the current status, so a later
 * call overwrites an earlier one.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Global;
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.Integration
{
    public class Integration : ModelAuditBase<long>
    {
        public override long Id
        {
            get { return IntegrationId; }
            set { IntegrationId = value; }
        }

        public long IntegrationId { get; set; }
        public string IntegrationPlugin { get; set; }
        public int? IntegrationTemplateId { get; set; }
        public string Reference { get; set; }
        public string MultiReference { get; set; }
        public DateTime WhenCreated { get; set; }
        public int IntegrationStatusId { get; set; }
        public int SourceId { get; set; }
        public bool AllowReintegration { get; set; }

        public virtual Source Source { get; set; }
        public virtual IntegrationData IntegrationData { get; set; }
        public virtual IntegrationResult IntegrationResult { get; set; }
        public virtual IntegrationStatus IntegrationStatus { get; set; }
        public virtual IEnumerable<IntegrationError> IntegrationErrorList { get; set; }

        /// <summary>
        /// Sets the completed status and replaces Reference with the given value; MultiReference
        /// and the error list stay as they were.
        /// </summary>
        public void Complete(string reference)
        {
            IntegrationStatusId = (int)IntegrationStatusEnum.Completed;
            Reference = reference;
        }

        /// <summary>
        /// Sets the failed status and stores the caller's list as IntegrationErrorList, replacing
        /// any earlier list instead of appending to it.
        /// </summary>
        public void Fail(List<IntegrationError> integrationErrorList)
        {
            IntegrationStatusId = (int)IntegrationStatusEnum.FailedToIntegrate;
            IntegrationErrorList = integrationErrorList;
        }
    }
}
