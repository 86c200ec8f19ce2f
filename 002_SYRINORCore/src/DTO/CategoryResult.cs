namespace SYRINOR.Core.DTO
{
    /// <summary>
    /// Declared in SYRINOR.Core.DTO like the other carriers, though it sits in a separate folder.
    /// Info01 to Info04 are generic string slots.
    /// </summary>
    public class CategoryResult
    {
        public string CategoryResultName { get; set; }
        public string CategoryResultPath { get; set; }
        public int ResultKey { get; set; }
        public string Info01 { get; set; }
        public string Info02 { get; set; }
        public string Info03 { get; set; }
        public string Info04 { get; set; }
        public int Indicator { get; set; }
    }
}
