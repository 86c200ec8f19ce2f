/*
 * Pairs one app with one form by id, with Id forwarding to AppFormId for base-class code.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppForm : ModelBase<int>
    {
        public override int Id { get => AppFormId; set => AppFormId = value; }

        public int AppFormId { get; set; }

        public int AppId { get; set; }

        public int FormId { get; set; }
    }
}
