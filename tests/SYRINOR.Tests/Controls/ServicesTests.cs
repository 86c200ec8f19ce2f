using Controls.Interfaces;
using Controls.Logic;
using Xamarin.Forms;
using Xunit;

namespace SYRINOR.Tests.Controls
{
    public class ServicesTests : ControlsTestBase
    {
        [Fact]
        public void The_controls_services_are_registered_with_the_dependency_service()
        {
            Assert.IsType<PopupLogic>(DependencyService.Get<IPopups>());
            Assert.IsType<PermissionsLogic>(DependencyService.Get<IPermissions>());
            Assert.IsType<UploadFileLogic>(DependencyService.Get<IUploadFile>());
            Assert.IsType<ListLogic>(DependencyService.Get<IListLogic>());
            Assert.IsType<LocationLogic>(DependencyService.Get<ILocationLogic>());
        }
    }
}
