/*
 * Holds a code challenge method id and name, with Id forwarding every get and set to
 * CodeChallengeMethodId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class CodeChallengeMethod : ModelBase<int>
    {
        public override int Id
        {
            get { return CodeChallengeMethodId; }
            set { CodeChallengeMethodId = value; }
        }

        public int CodeChallengeMethodId { get; set; }
        public string CodeChallengeMethodName { get; set; }
    }
}
