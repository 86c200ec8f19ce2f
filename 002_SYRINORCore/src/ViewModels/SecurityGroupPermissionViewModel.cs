using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class SecurityGroupPermissionViewModel

    /// <summary>
    /// Security Group Permission ViewModel.
    /// </summary>
    public class SecurityGroupPermissionViewModel : SecurityGroupPermission
    {
    }

    #endregion
}
