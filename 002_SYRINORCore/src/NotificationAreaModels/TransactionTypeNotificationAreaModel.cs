/*
 * Notification area data for a transaction type: name, prefix, module id and a long sequence
 * number.
 */
namespace SYRINOR.Core.NotificationAreaModels
{
    public class TransactionTypeNotificationAreaModel : BaseNotificationAreaModel
    {
        public int TransactionTypeId { get; set; }
        public string TransactionTypeName { get; set; }
        public string Prefix { get; set; }
        public int ModuleId { get; set; }
        public long SequenceNumber { get; set; }
    }
}
