/*
 * Asynchronous popups that each return the user's result: a prompt choice, a barcode scan, list
 * selections, a signature file, a map location, and confirmations for battery optimization and
 * always-on location.
 */
using Xamarin.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
using Controls.Models;
using Controls.Views.Popups.PopupContents;
using Xamarin.Forms.GoogleMaps;

namespace Controls.Interfaces
{
    public interface IPopups
    {
        Task<string> GetPromptResultAsync(PromptOption[] promptOptions, string promptHeading, Color color);
        Task<string> GetBarcodeScannerResultAsync(string setReturn = "");
        /// <summary>
        /// The type parameter lets one list popup return any item type described by the settings.
        /// </summary>
        Task<List<T>> GetListOptionsResultAsync<T>(ListOptionsPopupSettings dropDownPopupSettings);
        Task<LocalMediaFile> GetSignPadResultAsync(Color color, string mediaFileId, string clearSignatureText, string okText, string signAboveTheLineText);
        Task<LocationModel> GetMapResultAsync(Color color, string okText, string cancelText, string searchText, Position position);
        Task<bool> GetBatteryOptimizationResultAsync();
        Task<bool> GetPreLocationAlwaysPermission();
    }
}
