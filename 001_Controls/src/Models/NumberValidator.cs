namespace Controls.Models
{
    /// <summary>
    /// Result of a number check, holding the parsed text and whether it passed.
    /// </summary>
    public class NumberValidator
    {
        public bool IsValid { get; set; }

        public string ValueString { get; set; }
    }
}
