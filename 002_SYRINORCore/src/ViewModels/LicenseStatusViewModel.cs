/*
 * Turns a list of license status records into one valid/invalid flag per license type. On every
 * read, each Is...Valid property scans LicenseStatusList and returns false only when a record has
 * status Exceeded and that property's license type. A null list and an empty list both give true.
 * The other properties are plain data filled by the caller and are not read by the flags.
 */
using System.Collections.Generic;
using System.Linq;
using SYRINOR.Core.DTO.Licensing;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    #region class LicenseStatusViewModel

    public class LicenseStatusViewModel
    {
        #region Properties

        public bool IsUsersValid
        {
            get
            {
                // A null list is taken to mean that no limit is exceeded, and it returns true
                // before Any could be called on null.
                if (LicenseStatusList == null)
                    return true;

                // Example: a record with type Users and status Exceeded makes this false. A Users
                // record with any other status, or an Exceeded record of another type, leaves it
                // true.
                return !LicenseStatusList.Any(s =>
                    s.LicenseStatusTypeId == (int) LicenseStatusTypes.Exceeded && s.LicenseTypeId == (int) LicenseTypes.Users);
            }
        }

        public bool IsTransactionsValid
        {
            get
            {
                if (LicenseStatusList == null)
                    return true;

                return !LicenseStatusList.Any(s =>
                    s.LicenseStatusTypeId == (int) LicenseStatusTypes.Exceeded && s.LicenseTypeId == (int) LicenseTypes.Transactions);
            }
        }

        /// <summary>
        /// TransactionsMonth is a separate type from Transactions, so the monthly limit can be
        /// exceeded while IsTransactionsValid stays true, and the reverse.
        /// </summary>
        public bool IsTransactionsMonthValid
        {
            get
            {
                if (LicenseStatusList == null)
                    return true;

                return !LicenseStatusList.Any(s =>
                    s.LicenseStatusTypeId == (int) LicenseStatusTypes.Exceeded && s.LicenseTypeId == (int) LicenseTypes.TransactionsMonth);
            }
        }

        /// <summary>
        /// Portal users are checked apart from the Users type, so each can be exceeded on its own.
        /// </summary>
        public bool IsPortalUsersValid
        {
            get
            {
                if (LicenseStatusList == null)
                    return true;

                return !LicenseStatusList.Any(s =>
                    s.LicenseStatusTypeId == (int) LicenseStatusTypes.Exceeded && s.LicenseTypeId == (int) LicenseTypes.PortalUsers);
            }
        }

        public bool IsPortalTransactionsValid
        {
            get
            {
                if (LicenseStatusList == null)
                    return true;

                return !LicenseStatusList.Any(s =>
                    s.LicenseStatusTypeId == (int) LicenseStatusTypes.Exceeded && s.LicenseTypeId == (int) LicenseTypes.PortalTransactions);
            }
        }

        public bool IsPortalTransactionsMonthValid
        {
            get
            {
                if (LicenseStatusList == null)
                    return true;

                return !LicenseStatusList.Any(s =>
                    s.LicenseStatusTypeId == (int) LicenseStatusTypes.Exceeded && s.LicenseTypeId == (int) LicenseTypes.PortalTransactionsMonth);
            }
        }

        /// <summary>
        /// Same rule, applied to records of the Apps type.
        /// </summary>
        public bool IsAppsValid
        {
            get
            {
                if (LicenseStatusList == null)
                    return true;

                return !LicenseStatusList.Any(s =>
                    s.LicenseStatusTypeId == (int) LicenseStatusTypes.Exceeded && s.LicenseTypeId == (int) LicenseTypes.Apps);
            }
        }

        /// <summary>
        /// The flags above do not read this list. They compare ids against the LicenseTypes enum.
        /// </summary>
        public IEnumerable<LicenseType> LicenseTypeList { get; set; }

        /// <summary>
        /// List of all license statuses per tenant
        /// </summary>
        public IEnumerable<LicenseStatus> LicenseStatusList { get; set; }

        /// <summary>
        /// List of all license data per app
        /// </summary>
        public IEnumerable<AppLicenseData> AppLicenseDataList { get; set; }

        /// <summary>
        /// License information (specific within Tenants app)
        /// </summary>
        public TenantLicenseData TenantLicenseData { get; set; }

        /// <summary>
        /// Portal license information
        /// </summary>
        public PortalLicenseData PortalLicenseData { get; set; }

        #endregion
    }

    #endregion
}
