/*
 * Carries a transaction field's new name, data type, search flag and size settings.
 * TransactionFieldId picks out which field; the create request has no such id.
 */
namespace SYRINOR.Core.DTO.TransactionTable
{
    /// <summary>
    /// An existing transaction field, matched by TransactionFieldId.
    /// </summary>
    public class TransactionFieldUpdateRequest
    {
        public long TransactionFieldId { get; set; }
        public string TransactionFieldName { get; set; }
        public int DataTypeId { get; set; }
        public bool IsSearchable { get; set; }
        public decimal MaxLength { get; set; }
        public int Precision { get; set; }
        public int Scale { get; set; }
    }
}
