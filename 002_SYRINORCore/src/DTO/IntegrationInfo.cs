/*
 * Groups one integration model with its related data, error and result records in a single object.
 */
using SYRINOR.Core.Models.Integration;

namespace SYRINOR.Core.DTO
{
    public class IntegrationInfo
    {
        public Models.Integration.Integration Integration { get; set; }
        public IntegrationData IntegrationData { get; set; }
        public IntegrationError IntegrationError { get; set; }
        public IntegrationResult IntegrationResult { get; set; }
    }
}
