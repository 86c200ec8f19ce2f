/*
 * Pairs an app with a module by id; assigning Id assigns AppModuleId, and reading Id returns it.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppModule : ModelBase<int>
    {
        public override int Id { get => AppModuleId; set => AppModuleId = value; }

        public int AppModuleId { get; set; }

        public int AppId { get; set; }

        public int ModuleId { get; set; }
    }
}
