/*
 * Joins an app to a mapping XML record by id; Id forwards both ways to AppMappingXmlId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppMappingXml : ModelBase<int>
    {
        public override int Id { get => AppMappingXmlId; set => AppMappingXmlId = value; }

        public int AppMappingXmlId { get; set; }

        public int AppId { get; set; }

        public int MappingXmlId { get; set; }
    }
}
