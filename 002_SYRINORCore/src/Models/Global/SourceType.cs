/*
 * Id-and-name lookup for source types; setting Id sets SourceTypeId, and reading returns it.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class SourceType : ModelBase<int>
    {
        public override int Id { get => SourceTypeId; set => SourceTypeId = value; }

        public int SourceTypeId { get; set; }

        public string SourceTypeName { get; set; }
    }
}
