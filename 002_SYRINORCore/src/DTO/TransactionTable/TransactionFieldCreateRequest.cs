namespace SYRINOR.Core.DTO.TransactionTable
{
    /// <summary>
    /// A new transaction field; MaxLength, Precision and Scale are read as its DataTypeId says.
    /// </summary>
    public class TransactionFieldCreateRequest
    {
        public string TransactionFieldName { get; set; }
        public int DataTypeId { get; set; }
        public bool IsSearchable { get; set; }
        public decimal MaxLength { get; set; }
        public int Precision { get; set; }
        public int Scale { get; set; }
    }
}
