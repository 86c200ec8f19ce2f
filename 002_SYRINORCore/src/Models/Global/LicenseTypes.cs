namespace SYRINOR.Core.Models.Global
{
    /// <summary>
    /// Licence type ids, as LicenseStatus.LicenseTypeId holds them (the values of Enums.LicenseType).
    /// </summary>
    public enum LicenseTypes
    {
        Users = 1,
        Transactions = 2,
        TransactionsMonth = 3,
        PortalUsers = 4,
        PortalTransactions = 5,
        PortalTransactionsMonth = 6,
        Apps = 7
    }
}
