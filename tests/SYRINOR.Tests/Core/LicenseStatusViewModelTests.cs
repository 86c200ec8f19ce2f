/*
 * Checks which records make a licence flag invalid. A model with no records reports every flag as
 * valid. A record of the flag's own type with the Exceeded status makes that flag invalid. A
 * Warning record, or a record of another type, leaves the flag valid.
 */
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.ViewModels;
using Xunit;

namespace SYRINOR.Tests.Core
{
    public class LicenseStatusViewModelTests
    {
        /// <summary>
        /// Builds a status record from the enum type and a raw status id, so each case reads as a
        /// type and a status.
        /// </summary>
        static LicenseStatus Status(LicenseTypes type, int statusTypeId) =>
            new LicenseStatus { LicenseTypeId = (int)type, LicenseStatusTypeId = statusTypeId };

        [Fact]
        public void OnlyAnExceededRecordOfItsOwnTypeMakesAFlagInvalid()
        {
            Assert.True(new LicenseStatusViewModel().IsUsersValid);

            var model = new LicenseStatusViewModel
            {
                LicenseStatusList = new[]
                {
                    Status(LicenseTypes.Users, (int)LicenseStatusTypes.Exceeded),
                    Status(LicenseTypes.Apps, (int)LicenseStatusTypes.Warning)
                }
            };
            // Users has an Exceeded record of its own type.
            Assert.False(model.IsUsersValid);
            // Apps has only a Warning record, so it stays valid.
            Assert.True(model.IsAppsValid);
            Assert.True(model.IsTransactionsValid);
        }
    }
}
