/*
 * Currency record on the audited base with name, symbol and ISO code strings; the overridden Id
 * stores into CurrencyId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class Currency : ModelAuditBase<int>
    {
        public override int Id
        {
            get { return CurrencyId; }
            set { CurrencyId = value; }
        }

        public int CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public string Symbol { get; set; }
        public string ISOCode { get; set; }
    }
}
