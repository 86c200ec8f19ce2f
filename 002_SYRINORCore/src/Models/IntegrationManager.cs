/*
 * Records an application's name and version, both held as strings; the inherited Id reads and
 * writes IntegrationManagerId, so the two always agree.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class IntegrationManager : ModelBase<int>
    {
        public override int Id {
            get {
                return IntegrationManagerId;
            }
            set {
                IntegrationManagerId = value;
            }
        }
        public int IntegrationManagerId { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
    }
}
