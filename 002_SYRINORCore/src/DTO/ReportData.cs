namespace SYRINOR.Core.DTO
{
    /// <summary>
    /// A report's answer: its ReportTypeId says how Data is to be shown.
    /// </summary>
    public class ReportData
    {
        public int ReportTypeId { get; set; }
        public object Data { get; set; }
    }
}
