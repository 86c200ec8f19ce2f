/*
 * Plain holder for a raw string, its calculation string and a global-parameter flag.
 */
using Xamarin.Forms;

namespace SYRINOR.Mobile.Models
{
    public class CalculationItem
    {
        public string RawString { get; set; }
        public string CalculationString { get; set; }
        public bool GlobalParameter { get; set; }
    }
}
