/*
 * Pairs a label with a prefix and a column name for a form column header.
 */
using Xamarin.Forms;

namespace SYRINOR.Mobile.Models
{
    public class FormColumnHeader
    {
        public Label Label { get; set; }
        public string Prefix { get; set; }
        public string ColumnName { get; set; }
    }
}
