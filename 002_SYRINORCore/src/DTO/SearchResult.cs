namespace SYRINOR.Core.DTO
{
    /// <summary>
    /// One search hit as the search documents build it. Unlike CategoryResult, ResultKey is the
    /// document's long record id and Indicator is text.
    /// </summary>
    public class SearchResult
    {
        public string CategoryResultName { get; set; }
        public string CategoryResultPath { get; set; }
        public long ResultKey { get; set; }
        public string Info01 { get; set; }
        public string Info02 { get; set; }
        public string Info03 { get; set; }
        public string Info04 { get; set; }
        public string Indicator { get; set; }
    }
}
