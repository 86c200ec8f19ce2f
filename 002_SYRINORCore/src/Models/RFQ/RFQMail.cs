/*
 * Holds the settings of one RFQ mail: sender address, terms and comments, plus the notification
 * template, report, source and export format ids used with it and the report attachment's name. Id
 * maps to RFQMailId.
 */
using SYRINOR.Core.Common;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.RFQ
{
    public class RFQMail : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RFQMailId; }
            set { RFQMailId = value; }
        }
        public long RFQMailId { get; set; }
        public string FromAddress { get; set; }
        public string Terms { get; set; }
        public string Comments { get; set; }
        public int NotificationTemplateId { get; set; }
        public int ReportId { get; set; }
        public int SourceId { get; set; }
        public int ReportExportFormatId { get; set; }
        public string ReportAttachmentName { get; set; }
        #endregion

        #region Navigation Properties
        /// <summary>
        /// Recipients are DTO RFQMailVendor objects named in full, and attachments are kept only as
        /// long ids.
        /// </summary>
        public virtual IEnumerable<SYRINOR.Core.DTO.RFQ.RFQMailVendor> RFQMailVendorList { get; set; }
        public virtual IEnumerable<long> RFQMailAttachments { get; set; }
        #endregion
    }
}
