/*
 * Named block of mapping XML held as a string in Data; Id reads and writes MappingXmlId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Integration
{
    public class MappingXml : ModelBase<int>
    {
        public override int Id
        {
            get { return MappingXmlId; }
            set { MappingXmlId = value; }
        }

        public int MappingXmlId { get; set; }
        public string MappingXmlName { get; set; }
        public string Data { get; set; }
    }
}
