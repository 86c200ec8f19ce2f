/*
 * Id-and-name lookup for system error types, exposing SystemErrorTypeId through the base Id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class SystemErrorType : ModelBase<int>
    {
        public override int Id { get => SystemErrorTypeId; set => SystemErrorTypeId = value; }

        public int SystemErrorTypeId { get; set; }

        public string SystemErrorTypeName { get; set; }
    }
}
