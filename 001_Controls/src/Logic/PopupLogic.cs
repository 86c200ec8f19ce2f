/*
 * Shows modal popups through the Rg.Plugins.Popup navigation stack and turns each into an
 * awaitable result; the class is registered with DependencyService as IPopups. Every method keeps
 * the same order: build the popup, push it, await the task it exposes, remove it, then return the
 * result. A popup that never completes its task leaves the caller waiting.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Controls.Helpers;
using Controls.Interfaces;
using Controls.Models;
using Controls.Models.Interfaces;
using Controls.Views.Popups;
using Controls.Views.Popups.PopupContents;

using Rg.Plugins.Popup.Services;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

[assembly: Xamarin.Forms.Dependency(typeof(Controls.Logic.PopupLogic))]

namespace Controls.Logic
{
    public class PopupLogic : IPopups
    {
        public PopupLogic()
        {

        }

        public async Task<string> GetPromptResultAsync(PromptOption[] promptOptions, string promptHeading, Color color)
        {
            PromptPopup popup = new PromptPopup(promptOptions, promptHeading, color);
            await PopupNavigation.Instance.PushAsync(popup);

            string result = await popup.Task.Task;
            // Removal follows the result, so the popup stays on the stack until it completes its
            // task.
            await PopupNavigation.Instance.RemovePageAsync(popup);

            return result;
        }

        public async Task<string> GetBarcodeScannerResultAsync(string setReturn = "")
        {
            BarcodeScannerPopup popup = new BarcodeScannerPopup(setReturn);
            await PopupNavigation.Instance.PushAsync(popup);

            string scanResult = await popup.Task.Task;
            await PopupNavigation.Instance.RemovePageAsync(popup);

            return scanResult;
        }

        public async Task<List<T>> GetListOptionsResultAsync<T>(ListOptionsPopupSettings dropDownPopupSettings)
        {
            DropDownOptionsPopup popup = new DropDownOptionsPopup(dropDownPopupSettings.PopupSize);
            // Settings are bound for the target type before the push, and the popup size comes
            // from the same settings.
            popup.SetBindingContext<T>(dropDownPopupSettings);
            await PopupNavigation.Instance.PushAsync(popup);

            List<IDropdownOption> selectedOptions = await popup.Task.Task;
            await PopupNavigation.Instance.RemovePageAsync(popup);

            // Three outcomes: a null selection gives null, an empty one gives an empty list, and
            // otherwise each option is cast to T, which throws if an option is not a T.
            if (selectedOptions != null)
            {
                if (selectedOptions.Count > 0)
                {
                    List<T> result = new List<T>();
                    foreach (IDropdownOption option in selectedOptions)
                    {
                        result.Add((T)option);
                    }
                    return result;
                }

                return new List<T>();
            }

            return default;
        }

        public async Task<LocalMediaFile> GetSignPadResultAsync(Color color, string mediaFileId, string clearSignatureText, string okText, string signAboveTheLineText)
        {
            SignPadPopup popup = new SignPadPopup(color, mediaFileId, clearSignatureText, okText, signAboveTheLineText);
            await PopupNavigation.Instance.PushAsync(popup);

            LocalMediaFile result = await popup.Task.Task;
            await PopupNavigation.Instance.RemovePageAsync(popup);

            return result;
        }

        public async Task<LocationModel> GetMapResultAsync(Color color, string okText, string cancelText, string searchText, Position position)
        {
            LocationPopup popup = new LocationPopup(color, okText, cancelText, searchText, position);
            await PopupNavigation.Instance.PushAsync(popup);

            LocationModel result = await popup.Task.Task;
            await PopupNavigation.Instance.RemovePageAsync(popup);

            return result;
        }

        public async Task<bool> GetBatteryOptimizationResultAsync()
        {
            // Built with four empty strings, unlike the location variant below, which passes a
            // message, an icon file and the two button captions.
            BatteryOptimizationPopup popup = new BatteryOptimizationPopup("", "", "", "");
            await PopupNavigation.Instance.PushAsync(popup);
            // MoveFrame is called after the push, while the popup is already on the stack.
            popup.MoveFrame();
            bool result = await popup.Task.Task;
            await PopupNavigation.Instance.RemovePageAsync(popup);

            return result;
        }

        public async Task<bool> GetPreLocationAlwaysPermission()
        {
            // The returned bool is what GetLocationAlwaysPermissions uses to decide whether to go
            // on to the always-on location request.
            BatteryOptimizationPopup popup = new BatteryOptimizationPopup("To enable your valnolio admin to collect location data regarding the delivery of goods and/or services, allow valnoLio to use your location all the time.\r\n\r\nvalnoLio only collects location data to estimate time of delivery and to confirm the correct location of that delivery", "icon_Location.png", "Cancel", "Continue");
            await PopupNavigation.Instance.PushAsync(popup);
            popup.MoveFrame();
            bool result = await popup.Task.Task;
            await PopupNavigation.Instance.RemovePageAsync(popup);

            return result;
        }
    }
}
