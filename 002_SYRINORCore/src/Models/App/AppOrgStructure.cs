/*
 * Joins an app to an org structure by id; Id and AppOrgStructureId always hold the same value.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppOrgStructure : ModelBase<int>
    {
        public override int Id { get => AppOrgStructureId; set => AppOrgStructureId = value; }

        public int AppOrgStructureId { get; set; }

        public int AppId { get; set; }

        public int OrgStructureId { get; set; }
    }
}
