/*
 * Names one app dependency by id and name; the overridden Id stores into and reads from
 * AppDependencyId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class AppDependency : ModelBase<int>
    {
        public override int Id
        {
            get { return AppDependencyId; }
            set { AppDependencyId = value; }
        }

        public int AppDependencyId { get; set; }
        public string AppDependencyName { get; set; }
    }
}
