/*
 * Rest type id and name; the overridden Id forwards both get and set to RestTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class RestType : ModelBase<int>
    {
        public override int Id
        {
            get { return RestTypeId; }
            set { RestTypeId = value; }
        }

        public int RestTypeId { get; set; }
        public string RestTypeName { get; set; }
    }
}
