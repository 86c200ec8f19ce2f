/*
 * Records one vendor's quote against a single RFQ item, joined by RFQItemId. The row holds contact
 * details, selection flags, dates, price parts, ratings, score and rank, and free comment and
 * motivation text. Id maps to RFQVendorId. Supporting files are held in RFQVendorAttachmentList,
 * and each of those entries points back through RFQVendorId.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.DTO;
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.RFQ
{
    public class RFQVendor : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RFQVendorId; }
            set { RFQVendorId = value; }
        }
        public long RFQVendorId { get; set; }
        public long RFQItemId { get; set; }
        public int RFQStatusId { get; set; }
        public int RFQVendorTypeId { get; set; }
        public string VendorNumber { get; set; }
        public string VendorName { get; set; }
        public string VendorEmail { get; set; }
        /// <summary>
        /// IsSelected, IsCheapest and IsRecommended are independent bools, and nothing in this type
        /// keeps them exclusive across the vendors of one item.
        /// </summary>
        public bool IsSelected { get; set; }
        public bool IsCheapest { get; set; }
        public bool IsRecommended { get; set; }
        /// <summary>
        /// The sent, closing and response dates and LeadTime are nullable, so each can stay null
        /// while the others are set. LeadTime is stored as a date, not a duration.
        /// </summary>
        public DateTime? RFQSentDate { get; set; }
        public DateTime? RFQClosingDate { get; set; }
        public DateTime? RFQResponseDate { get; set; }
        public DateTime? LeadTime { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Cost, AdditionalCost and VAT are separate decimals, and no total is stored or computed
        /// here.
        /// </summary>
        public decimal Cost { get; set; }
        public decimal AdditionalCost { get; set; }
        public decimal VAT { get; set; }
        public decimal QualityRating { get; set; }
        public decimal BEERating { get; set; }
        public decimal Score { get; set; }
        public int Rank { get; set; }
        public string VendorComment { get; set; }
        public string Motivation1 { get; set; }
        public string Motivation2 { get; set; }
        public string Optional1 { get; set; }
        public string Optional2 { get; set; }
        public string Optional3 { get; set; }
        public string Optional4 { get; set; }
        #endregion

        #region Navigation Properties
        public virtual IEnumerable<RFQVendorAttachment> RFQVendorAttachmentList { get; set; }
        #endregion
    }
}
