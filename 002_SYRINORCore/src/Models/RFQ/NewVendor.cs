/*
 * Holds one new vendor row: a vendor number and name, a currency, contact and address details, and
 * four optional text columns. The Id override reads and writes NewVendorId directly, so the base
 * type's key and this table's own key column are one value. Setting either one changes both.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.RFQ
{
    public class NewVendor : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return NewVendorId; }
            set { NewVendorId = value; }
        }
        public long NewVendorId { get; set; }
        public string VendorNumber { get; set; }
        public string VendorName { get; set; }
        public string Currency { get; set; }
        public string ContactNumber { get; set; }
        public string ContactPerson { get; set; }
        public string Email { get; set; }
        public string StreetAddress { get; set; }
        public string Suburb { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string Code { get; set; }
        public string Optional1 { get; set; }
        public string Optional2 { get; set; }
        public string Optional3 { get; set; }
        public string Optional4 { get; set; }
        #endregion
    }
}
