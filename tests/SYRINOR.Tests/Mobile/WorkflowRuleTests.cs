/*
 * Tests two workflow rules in ValueHelper. GetFormAccess uses the routing's action, its review
 * flag and the role to decide whether the form opens for review, and it rewrites each field's
 * ReadOnlyRegex. GetRoleId chooses the role from the cached user's roles and the routing's roles.
 * The Routing builder makes one form with two fields, of control types 1 and 19, both starting as
 * "false". GetRoleId runs inside the host app because it reads the cache service and may show a
 * selection dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Tests.Host;
using Xunit;
using RoutingViewModel = SYRINOR.Mobile.Models.RoutingViewModel<SYRINOR.Core.ViewModels.TransactionViewModel>;
using TransactionViewModel = SYRINOR.Core.ViewModels.TransactionViewModel;

namespace SYRINOR.Tests.Mobile
{
    /// <summary>Which role a routing goes out under, and which fields a routing leaves editable.</summary>
    [Collection("Host")]
    public class WorkflowRuleTests
    {
        readonly HostFixture fixture;

        public WorkflowRuleTests(HostFixture fixture) => this.fixture = fixture;

        /// <summary>
        /// roleIds become RoleList entries named "Role N", and the role test matches those names
        /// against the dialog and the RoleName parameter.
        /// </summary>
        static RoutingViewModel Routing(int routingActionId = 0, bool isReview = false, params int[] roleIds) => new RoutingViewModel
        {
            Routing = new Routing { RoutingActionId = routingActionId },
            IsReview = isReview,
            RoleList = roleIds.Select(id => new Role { RoleId = id, RoleName = "Role " + id }).ToList(),
            TransactionViewModel = new TransactionViewModel
            {
                Form = new Form
                {
                    FormRows = new[] { new FormRow { FormColumns = new[] { new FormColumn { Fields = new[]
                    {
                        new Field { FieldId = 1, ControlTypeId = 1, ReadOnlyRegex = "false" },
                        new Field { FieldId = 2, ControlTypeId = 19, ReadOnlyRegex = "false" },
                    } } } } },
                },
            },
        };

        /// <summary>
        /// Each case gives the action id, the review flag and the role id, then the expected review
        /// result and each field's ReadOnlyRegex afterwards. "True" locks a field, and the role-0
        /// case leaves both fields at "false".
        /// </summary>
        [Theory]
        [InlineData(5, false, 1, true, "True", "")]          // sent ad hoc: for review, only comments, attachments and signatures stay open
        [InlineData(1, true, 1, true, "True", "")]           // marked for review
        [InlineData(3, false, 1, false, "True", "True")]     // discarded: nothing is open
        [InlineData(5, false, 0, false, "false", "false")]   // no role: the form's own rules stand
        public void FormAccessFollowsTheRoutingsLastActionAndTheRole(int action, bool isReview, int roleId, bool review, string text, string comments)
        {
            var routing = Routing(action, isReview);
            Assert.Equal(review, ValueHelper.GetFormAccess(routing, roleId));
            var fields = routing.TransactionViewModel.Form.FormRows.Single().FormColumns.Single().Fields.ToList();
            Assert.Equal(text, fields[0].ReadOnlyRegex);
            Assert.Equal(comments, fields[1].ReadOnlyRegex);
        }

        [Fact]
        public void TheRoleIsTheUsersOneMatchTheRoutingsFirstWithoutAMatchAndAskedForAmongSeveral()
        {
            var host = fixture.StartApp();
            // Each call installs a fresh CacheData whose user holds the given roles. It also
            // builds a FormLogic whose routing offers the routing roles and carries a RoleName
            // global parameter for GetRoleId to fill.
            FormLogic Logic(int[] userRoles, params int[] routingRoles) => host.Run(() =>
            {
                App.GetService<ICacheService>().CacheData = new CacheData { User = new User
                {
                    UserRoleList = userRoles.Select(id => new UserRole { RoleId = id, Role = new Role { RoleId = id } }).ToList(),
                } };
                return new FormLogic
                {
                    RoutingViewModel = Routing(roleIds: routingRoles),
                    GlobalParameters = new List<QueryParameter> { new QueryParameter { Name = "RoleName" } },
                };
            });

            // The user roles {1, 3} and routing roles {2, 3} share only 3, so 3 is chosen and
            // RoleName becomes "Role 3".
            var one = Logic(new[] { 1, 3 }, 2, 3);
            Assert.Equal(3, host.Run(() => ValueHelper.GetRoleId(one).Result));
            Assert.Equal("Role 3", one.GlobalParameters.Single().Value);

            // User role {1} shares nothing with routing roles {2, 3}, so the routing's first role,
            // 2, is used.
            Assert.Equal(2, host.Run(() => ValueHelper.GetRoleId(Logic(new[] { 1 }, 2, 3)).Result));

            // Roles 1 and 2 both match, so GetRoleId waits for the "Select a Role" choice. The
            // task is started inside host.Run and read only after "Role 2" is tapped.
            var several = Logic(new[] { 1, 2 }, 1, 2);
            Task<int> asked = null;
            host.Run(() => asked = ValueHelper.GetRoleId(several));
            host.WaitFor("Select a Role");
            host.Tap("Role 2");
            Assert.Equal(2, asked.Result);
        }
    }
}
