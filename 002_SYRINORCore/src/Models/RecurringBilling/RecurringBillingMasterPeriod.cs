/*
 * Audited numbered period of a recurring-billing master, given by Period, StartDate and EndDate;
 * it links to the master through the int RecurrinBillingMasterId and to a tenant.
 */
using SYRINOR.Core.Common;
using System;

namespace SYRINOR.Core.Models.RecurringBilling
{
    public class RecurringBillingMasterPeriod : ModelAuditBase<long>
    {
        public override long Id
        {
            get { return RecurringBillingMasterPeriodId; }
            set { RecurringBillingMasterPeriodId = value; }
        }

        public long RecurringBillingMasterPeriodId { get; set; }
        public int RecurrinBillingMasterId { get; set; }
        public int TenantId { get; set; }
        public int Period { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
