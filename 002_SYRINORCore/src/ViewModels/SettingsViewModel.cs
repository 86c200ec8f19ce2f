using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class SettingsViewModel

    /// <summary>
    /// Array, so the settings keep a fixed order and count.
    /// </summary>
    public class SettingsViewModel
    {
        #region Properties

        /// <summary>
        /// Array of all <see cref="Setting"/>s available.
        /// </summary>
        public Setting[] Settings { get; set; }

        #endregion
    }

    #endregion
}
