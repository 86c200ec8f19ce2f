/*
 * Notification area data for a transaction table: id, name and schema, plus the transaction type
 * and source ids selected for it.
 */
namespace SYRINOR.Core.NotificationAreaModels
{
    public class TransactionTableNotificationAreaModel : BaseNotificationAreaModel
    {
        public int TransactionTableId { get; set; }
        public string TransactionTableName { get; set; }
        public string SchemaName { get; set; }
        public int SelectedTransactionTypeId { get; set; }
        public int SelectedSourceId { get; set; }


    }
}
