/*
 * Drives the transaction screen: it lists transactions, builds a form popup for one of them, and
 * sends the action the user picks from its floating buttons. LoadTransactionForm fetches the view
 * model, has FormLogic render it and opens NewTransactionFormPopup. FormLogic's action command is
 * wired to ActionTransaction, which validates the form, builds a TransactionSaveRequest and
 * submits it. When submission fails for lack of connectivity or review mode, the request is queued
 * in the cache for that transaction. HandleSuccess then restores the popup's controls and may
 * close every popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Global;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Views.PopUps;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using TransactionViewModel = SYRINOR.Core.ViewModels.TransactionViewModel;

namespace SYRINOR.Mobile.Logic
{
    /// <summary>
    /// State is shared across calls: LoadTransactionForm sets CurrentModel, TransactionViewModel
    /// and NewTransactionFormPopup, and ActionTransaction reads them, so a form must be loaded
    /// before any action fires.
    /// </summary>
    public class TransactionLogic : LogicBase
    {
        /// <summary>
        /// A non-empty token is stored before Init runs, so Init skips reading the token from
        /// secure storage.
        /// </summary>
        public TransactionLogic(string oAuthToken = null)
        {
            if (!string.IsNullOrEmpty(oAuthToken))
            {
                OAuthToken = oAuthToken;
            }

            Init();
        }

        public string OAuthToken { get; set; }

        private FormLogic FormLogic { get; set; }

        private RestApiSettings TransactionSettings { get; set; }

        private TransactionViewModel TransactionViewModel { get; set; }

        private NewTransactionFormPopup NewTransactionFormPopup { get; set; }

        /// <summary>
        /// Maps a transaction status id, as the string passed to ActionTransaction, to a translated
        /// toast message that may contain an {{area}} placeholder.
        /// </summary>
        private Dictionary<string, string> ActionTexts { get; set; }

        public TransactionAndWorkflowModel CurrentModel { get; set; }

        /// <summary>
        /// Runs as async void, so the constructor does not wait for it. Everything after the secure
        /// storage read, including the settings, command wiring and ActionTexts, is set only once
        /// that read completes. Any exception is swallowed.
        /// </summary>
        public async void Init()
        {
            try
            {
                FormLogic = new FormLogic();
                if (string.IsNullOrEmpty(OAuthToken))
                {
                    OAuthToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
                }

                TransactionSettings = new RestApiSettings()
                {
                    BaseUri = Preferences.Get("ApiUri", StaticValues.ApiUri),
                    OAthToken = OAuthToken,
                };
                // This binding is how form buttons reach ActionTransaction, passing the status id
                // as a string.
                FormLogic.FormActionCommand = new Command<string>(ActionTransaction);

                // Keys "1" to "5" are the only status ids that ActionTexts can translate.
                ActionTexts = new Dictionary<string, string>();
                ActionTexts.Add("1", ValueHelper.Translate("message", "created", AppResources.transactionStatus_Created));
                ActionTexts.Add("2", ValueHelper.Translate("message", "submitted", AppResources.transactionStatus_Published));
                ActionTexts.Add("3", ValueHelper.Translate("message", "successfullySent", AppResources.transactionStatus_Workflow));
                ActionTexts.Add("4", ValueHelper.Translate("message", "submitted", AppResources.transactionStatus_Finalized));
                ActionTexts.Add("5", ValueHelper.Translate("message", "deleted", AppResources.transactionStatus_Deleted));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when the call fails or throws.
        /// </summary>
        public async Task<List<TransactionAndWorkflowModel>> GetTransactionList(bool isInbox = false)
        {
            try
            {
                var result = await TransactionService.GetTransactionListAsync(isInbox);
                if (result.IsSuccess)
                {
                    // In review mode only non-inbox forms whose name contains the fixed phrase and
                    // not "Seven" are returned. An inbox request in review mode gets an empty
                    // list.
                    if (StaticValues.InReview)
                    {
                        var mobiForForms = new List<TransactionAndWorkflowModel>();
                        if (!isInbox)
                        {
                            foreach (var form in result.Value)
                            {
                                if (form.FormName.Contains("four mobi four flow") && !form.FormName.Contains("Seven"))
                                {
                                    mobiForForms.Add(form);
                                }
                            }
                        }

                        return mobiForForms;
                    }

                    return result.Value;
                }

                return new List<TransactionAndWorkflowModel>();
            }
            catch (Exception)
            {
                return new List<TransactionAndWorkflowModel>();
            }
        }

        /// <summary>
        /// The isInbox flag is not used here. The fetched model goes through
        /// TransactionHelper.CheckNestedGrid before it is returned, and a failed request yields
        /// null.
        /// </summary>
        public async Task<TransactionViewModel> GetTransactionViewModel(TransactionAndWorkflowModel model, bool isInbox = false)
        {
            var transactionViewModelRequest = await TransactionService.GetTransactionViewModelAsync(model);
            if (transactionViewModelRequest.IsSuccess)
            {
                return TransactionHelper.CheckNestedGrid(transactionViewModelRequest.Value);
            }

            return null;
        }

        /// <summary>
        /// Always returns true, even when loading fails. Errors are shown as toasts, and a null
        /// view model just opens nothing.
        /// </summary>
        public async Task<bool> LoadTransactionForm(TransactionAndWorkflowModel model, bool isInbox = false)
        {
            try
            {
                CurrentModel = model;
                var actions = new List<RoutingAction>();
                // The cache key depends on the source: inbox entries are keyed by TransactionId,
                // others by FormId.
                var modelId = isInbox ? model.TransactionId : model.FormId;
                TransactionViewModel = await GetTransactionViewModel(model, isInbox);
                StackLayout formGrid = null;

                if (TransactionViewModel != null)
                {
                    try
                    {
                        await FormLogic.Init();
                        // Global parameters come from the freshly fetched model, while the form
                        // itself is built from the cached entry below.
                        FormLogic.GlobalParameters = TransactionViewModel.GlobalParameterList.ToList();
                        // Reads the cache by inbox flag and modelId. A missing entry throws, which
                        // is caught below and shown as a toast.
                        var result = new RoutingViewModel<TransactionViewModel>()
                        {
                            TransactionViewModel = CacheService.CacheTransactions.TransactionViewModels[isInbox][modelId],
                        };
                        formGrid = await FormLogic.GenerateForm(result);
                        // Each status in the cached view model becomes one floating action. Its
                        // RoutingActionId is the status id that later comes back as commandType.
                        foreach (var action in CacheService.CacheTransactions.TransactionViewModels[isInbox][modelId].TransactionStatusList)
                        {
                            actions.Add(new RoutingAction { Id = action.Id, RoutingActionId = action.TransactionStatusId, RoutingActionName = action.TransactionStatusName.ToString() });
                        }

                        FloatButtonData floatButtonData = new FloatButtonData()
                        {
                            ActionList = actions,
                            Spacing = 60,
                            AnimationTime = 50,
                            ButtonColor = (Color)Application.Current.Resources["PrimaryColor"],
                        };

                        NewTransactionFormPopup = new NewTransactionFormPopup(formGrid, model.FormName, FormLogic, floatButtonData);
                        await App.PushPopup(NewTransactionFormPopup);
                    }
                    catch (Exception ex)
                    {
                        VisualHelper.Toast(ex.Message, "warning.png");
                        Console.WriteLine(ex.Message ?? "");
                    }
                }
            }
            catch (Exception e)
            {
                VisualHelper.Toast(e.Message, "warning.png");
                Console.WriteLine(e.Message ?? "");
            }

            // Loading errors are caught and toasted above, so control always reaches this return.
            return true;
        }

        /// <summary>
        /// commandType must parse as an int and, on the toast paths, be a key of ActionTexts.
        /// Otherwise the outer catch only logs the error, and HandleSuccess is not called, so the
        /// popup stays dimmed.
        /// </summary>
        private async void ActionTransaction(string commandType)
        {
            try
            {
                // Stays true only for a successful send or an offline queue. Validation failures
                // and server errors keep the popup open.
                var close = true;
                var floatButton = NewTransactionFormPopup.GetFloatingActionButton();
                var indicator = NewTransactionFormPopup.GetActivityIndicator();
                var (buildButton, revertButton, actionsButton, disableFrame, formScrollView, formGrid, multiActionGrid, _) = NewTransactionFormPopup.GetGridElements();
                // The overlay and indicator are shown only after validation passes.
                if (await FormLogic.ValidateForm())
                {
                    disableFrame.IsVisible = true;
                    disableFrame.FadeTo(0.45, 250);
                    floatButton.FadeTo(0, 250);
                    indicator.IsVisible = true;

                    if (NewTransactionFormPopup.ButtonList != null)
                    {
                        foreach (var button in NewTransactionFormPopup.ButtonList)
                        {
                            button.FadeTo(0, 250);
                        }
                    }

                    // Transaction data is built from the current form values together with a JSON
                    // snapshot of the loaded view model.
                    var transactionJson = ValueHelper.GenerateTransactionData(FormLogic, TransactionViewModel, JsonConvert.SerializeObject(TransactionViewModel));

                    var transactionSaveRequest = new TransactionSaveRequest
                    {
                        FormId = FormLogic.Form.FormId,
                        IsTemplate = false,
                        TemplateName = string.Empty,
                        TransactionId = TransactionViewModel.Transaction.TransactionId,
                        TransactionStatusId = int.Parse(commandType),
                        TransactionData = transactionJson,
                        WhenUpdated = DateTime.Now,
                    };

                    // This call is awaited before sending, so an exception here skips the send and
                    // reaches the outer catch.
                    await FileSharingService.ShareFileAsync("TransactionSaveRequest", transactionSaveRequest);

                    var result = await TransactionService.ActionTransactionAsync(transactionSaveRequest);

                    if (result.IsSuccess)
                    {
                        // For example, commandType "2" with result value 57 shows the "submitted"
                        // text with {{area}} replaced by "Transaction 57".
                        VisualHelper.Toast(ActionTexts[commandType].Replace("{{area}}", $"{ValueHelper.Translate(null, "Transaction", "Transaction")} {result.Value}"), "syrinor_icon.png");
                    }
                    else
                    {
                        // Only a no-internet error, compared against its translated text, or the
                        // "InReview" marker leads to queuing. Any other error is shown to the
                        // user.
                        if (result.Error == ValueHelper.Translate("toast", "noInternet", AppResources.toast_NoInternet) || result.Error == "InReview")
                        {
                            var id = CurrentModel.TransactionId;
                            // A new, unsaved transaction has id 0, so it is queued under the
                            // shared offline id instead.
                            if (id == 0)
                            {
                                id = StaticValues.OffLineTransactionId;
                            }

                            // Requests build up per transaction id, so several actions taken
                            // offline on one transaction are all kept in order.
                            if (CacheService.CacheTransactions.TransactionSaveRequests.ContainsKey(id))
                            {
                                CacheService.CacheTransactions.TransactionSaveRequests[id].Add(transactionSaveRequest);
                            }
                            else
                            {
                                CacheService.CacheTransactions.TransactionSaveRequests.Add(id, new List<TransactionSaveRequest>() { transactionSaveRequest });
                            }

                            await CacheService.SaveCacheTransactions();

                            // A review-mode queue happens silently, and only a real offline save
                            // shows a toast.
                            if (result.Error != "InReview")
                            {
                                VisualHelper.Toast("Offline: " + ActionTexts[commandType].Replace("{{area}}", $"{ValueHelper.Translate(null, "Transaction", "Transaction")} {id}"), "syrinor_icon.png");
                            }
                        }
                        else
                        {
                            // Server-side failures keep the form open so the user can retry.
                            close = false;
                            VisualHelper.Toast(result.Error, 10);
                        }
                    }
                }
                else
                {
                    close = false;
                    VisualHelper.Toast(ValueHelper.Translate("form", "validationFailed", "Form Validation Failed"), "syrinor_icon.png");
                }

                // Runs for validation failures, successful sends and queued sends alike. The close
                // flag decides whether the popups are dismissed.
                HandleSuccess(close);
                NewTransactionFormPopup.DisplayActions(string.Empty);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
        }

        /// <summary>
        /// Async void, so ActionTransaction continues to DisplayActions without waiting for the
        /// delay and close.
        /// </summary>
        private async void HandleSuccess(bool close)
        {
            try
            {
                var indicator = NewTransactionFormPopup.GetActivityIndicator();
                var (buildButton, revertButton, actionsButton, disableFrame, formScrollView, formGrid, multiActionGrid, _) = NewTransactionFormPopup.GetGridElements();
                disableFrame.FadeTo(0, 250);
                disableFrame.IsVisible = false;
                indicator.IsVisible = false;
                if (close)
                {
                    // Waits three seconds, leaving time for the toast to show, then pops every
                    // popup on the stack, not just this form.
                    await MainPageHelper.Wait(3000);
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
