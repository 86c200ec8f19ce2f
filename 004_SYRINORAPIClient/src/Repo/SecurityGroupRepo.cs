/*
 * Reads mobile menu items for a security group. The extension's leading slash makes the path
 * root-relative to the base URI's host.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class SecurityGroupRepo : RepoBase
    {
        public SecurityGroupRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"/api/v2/SecurityGroup";

        public async Task<HttpResponseMessage> GetMobileMenuItemsViewModelBySecurityGroupIdAsync(int securityGroupId)
        {
            // nameof ties the requested action to this method's own name, so renaming the method
            // changes the path sent.
            return await this.RestService.Get($"{nameof(GetMobileMenuItemsViewModelBySecurityGroupIdAsync)}?securityGroupId={securityGroupId}");
        }
    }
}
