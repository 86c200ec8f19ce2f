/*
 * Audited id-and-name lookup for service types; Id forwards to ServiceTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ServiceType : ModelAuditBase<int>
    {
        public override int Id { get => ServiceTypeId; set => ServiceTypeId = value; }

        public int ServiceTypeId { get; set; }

        public string ServiceTypeName { get; set; }
    }
}
