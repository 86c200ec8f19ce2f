/*
 * Area id and name, where Id is a direct alias that reads and writes AreaId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class Area : ModelBase<int>
    {
        public override int Id
        {
            get { return AreaId; }
            set { AreaId = value; }
        }

        public int AreaId { get; set; }
        public string AreaName { get; set; }
    }
}
