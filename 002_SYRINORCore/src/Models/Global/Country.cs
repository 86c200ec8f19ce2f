/*
 * Country record on the audited base, holding the name, a two-letter and a three-letter alpha code
 * and a numeric code; Id maps onto CountryId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class Country : ModelAuditBase<int>
    {
        public override int Id
        {
            get { return CountryId; }
            set { CountryId = value; }
        }

        public int CountryId { get; set; }

        public string CountryName { get; set; }

        public string AlphaCode2 { get; set; }

        public string AlphaCode3 { get; set; }

        public int NumericCode { get; set; }
    }
}
