/*
 * Pairs a field id and child number with a formula and a result held as text.
 */
namespace SYRINOR.Mobile.Models
{
    public class MFGridCalculationModel
    {
        public long FieldId { get; set; }
        public string Formula { get; set; }
        public int ChildNumber { get; set; }
        public string Result { get; set; }
    }
}
