/*
 * Runs the workflow transaction screen on the mobile client. It fetches workflow lists and routing
 * view models from the routing service, builds the form through FormLogic and shows it in a
 * NewTransactionFormPopup. When the user picks a routing action, OnNextButtonClicked checks the
 * required signature, comment and attachment fields, then asks for an ad hoc user, asks for a next
 * activity, or goes straight to ActionTransaction. ActionTransaction sends a routing save request:
 * a positive routing id goes to HandleOnlineResult, a no-internet or "InReview" error goes to
 * HandleOfflineResult to be queued in the transaction cache, and other failures go to
 * HanleErrorResult. These methods share FormLogic, the popup and the Active… properties, so
 * LoadWorkflowForm must run before any action method.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Enums;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.PopUps;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using TransactionViewModel = SYRINOR.Core.ViewModels.TransactionViewModel;

namespace SYRINOR.Mobile.Logic
{
    public class WorkflowLogic : LogicBase
    {
        /// <summary>
        /// Init reads MainPage from Xamarin.Forms.Application.Current, so the app's main page must
        /// already be set when this runs.
        /// </summary>
        public WorkflowLogic()
        {
            Init();
        }

        /// <summary>
        /// Created in Init with FormActionCommand bound to ActionTransaction, so actions raised
        /// inside the form come back here. Each Init call replaces it, and all form state goes with
        /// the old instance.
        /// </summary>
        public FormLogic FormLogic { get; set; }
        /// <summary>
        /// Holds the popup that LoadWorkflowForm last built. ActionTransaction, ReturnToForm and
        /// HanleErrorResult use it without a null check.
        /// </summary>
        private NewTransactionFormPopup NewTransactionFormPopup { get; set; }
        /// <summary>
        /// Maps the routing action number, as a string, to its translated success message.
        /// HandleOnlineResult and HandleOfflineResult index it with commandType, so a key outside
        /// "1" to "15" throws inside their catch blocks.
        /// </summary>
        public Dictionary<string, string> RoutingActionTexts { get; set; }
        /// <summary>
        /// Set in LoadWorkflowForm to a JSON copy of the service result, so form edits do not touch
        /// the object the service returned. HandleOfflineResult may replace it with a cached copy.
        /// </summary>
        public RoutingViewModel<TransactionViewModel> ActiveRoutingViewModel { get; set; }        
        /// <summary>
        /// A JSON copy of the model passed to LoadWorkflowForm. HandleOnlineResult writes the new
        /// routing id into it, and HandleOfflineResult reopens the form from it.
        /// </summary>
        public TransactionAndWorkflowModel ActiveTransactionWorkflowModel { get; set; }
        /// <summary>
        /// Set only when LoadWorkflowForm runs with process true. HandleOnlineResult uses this
        /// untouched copy to open a fresh form after a non-inbox action when
        /// StaticValues.ReloadPage is on.
        /// </summary>
        public TransactionAndWorkflowModel ReloadTransactionWorkflowModel { get; set; }

        AdhocUser adhocUser;

        /// <summary>
        /// Assigning a non-null user starts the AdHoc routing action at once. ActionTransaction
        /// refuses an AdHoc command while this is null and copies UserId into the save request.
        /// </summary>
        public AdhocUser AdhocUser
        {
            set
            {
                adhocUser = value;

                if (value != null)
                {
                    ActionTransaction(((int)RoutingAction.AdHoc).ToString());
                }
            }
            get { return adhocUser; }
        }

        Activity activity;

        /// <summary>
        /// Assigning a non-null activity starts action "7", the key of the Start message in
        /// RoutingActionTexts. ActionTransaction then copies its ActivityId into the save request.
        /// </summary>
        public Activity SelectedActivity
        {
            set
            {
                activity = value;

                if (value != null)
                {
                    ActionTransaction("7");
                }
            }
            get { return activity; }
        }
        /// <summary>
        /// Set to !process by LoadWorkflowForm. It decides where HandleOnlineResult navigates and
        /// whether HandleOfflineResult reopens the form.
        /// </summary>
        private bool IsInbox { get; set; }

        public bool IsTakingAction { get; set; }

        /// <summary>
        /// Sets up MainPage, a new FormLogic and the translated action texts. HandleOfflineResult
        /// calls it again to discard the previous form's state before reloading.
        /// </summary>
        private void Init()
        {
            MainPage = Xamarin.Forms.Application.Current.MainPage as MainPage;

            FormLogic = new FormLogic(null)
            {
                FormActionCommand = new Command<string>(ActionTransaction)
            };

            // Each entry translates a message key and falls back to the resource string for the
            // action. Numbers 1 to 15 are the command strings ActionTransaction receives.
            RoutingActionTexts = new Dictionary<string, string>()
            {
                { "1", ValueHelper.Translate("message", "submitted", AppResources.routingAction_Approve) },
                { "2", ValueHelper.Translate("message", "returned", AppResources.routingAction_Back) },
                { "3", ValueHelper.Translate("message", "successfullyDiscarded", AppResources.routingAction_Discard) },
                { "4", ValueHelper.Translate("message", "modified", AppResources.routingAction_Hold) },
                { "5", ValueHelper.Translate("message", "submitted", AppResources.routingAction_AdHoc) },
                { "6", ValueHelper.Translate("message", "returned", AppResources.routingAction_ReturnToOriginator) },
                { "7", ValueHelper.Translate("message", "created", AppResources.routingAction_Start) },
                { "8", ValueHelper.Translate("message", "success", AppResources.routingAction_End) },
                { "9", ValueHelper.Translate("message", "modified", AppResources.routingAction_Wait) },
                { "10", ValueHelper.Translate("message", "successfullySent", AppResources.routingAction_Resubmit) },
                { "11", ValueHelper.Translate("message", "successfullySent", AppResources.routingAction_ResubmitToPrevious) },
                { "12", ValueHelper.Translate("message", "successfullySent", AppResources.routingAction_Reply) },
                { "13", ValueHelper.Translate("message", "successfullySent", AppResources.routingAction_ReAllocate) },
                { "14", ValueHelper.Translate("message", "successfullySent", AppResources.routingAction_Reassign) },
                { "15", ValueHelper.Translate("message", "saved", AppResources.routingAction_Saved) }
            };
        }

        /// <summary>
        /// Returns the service list unchanged, or an empty list when the call fails. In review mode
        /// only non-inbox items whose ProcessName is "Gaming Companies" or "VM: Process" are kept.
        /// An inbox request in review mode therefore always returns an empty list, even when the
        /// service returned items.
        /// </summary>
        public async Task<List<TransactionAndWorkflowModel>> GetWorkflowList(bool isInbox = false)
        {
            var workflowResult = await RoutingService.GetWorkflowListAsync(isInbox);

            if (workflowResult.IsSuccess)
            {
                if (StaticValues.InReview)
                {
                    var tempValue = new List<TransactionAndWorkflowModel>();

                    if (!isInbox)
                    {

                        foreach (var item in workflowResult.Value)
                        {
                            if (item.ProcessName == "Gaming Companies")
                            {
                                tempValue.Add(item);
                            }

                            if (item.ProcessName == "VM: Process")
                            {
                                tempValue.Add(item);
                            }
                        }
                    }
                    return tempValue;
                }

                return workflowResult.Value;
            }

            return new List<TransactionAndWorkflowModel>();
        }

        /// <summary>
        /// Returns null in two cases: when the service call fails, with a toast shown only for the
        /// "ApRecon" error, and when CheckNestedGrid yields a null transaction view model. Callers
        /// must treat null as "do not open the form".
        /// </summary>
        public async Task<RoutingViewModel<TransactionViewModel>> GetRoutingViewModel(TransactionAndWorkflowModel model, bool isInbox = false, bool isSyncing = false)
        {
            var result = await RoutingService.GetRoutingViewModelAsync(model);

            if (result.IsSuccess == false)
            {
                if (result.Error == "ApRecon")
                {
                    VisualHelper.Toast(ValueHelper.Translate("toast", "aprecon", "Can not open AP Recon on mobile."));
                }

                return null;
            }

            result.Value.TransactionViewModel = TransactionHelper.CheckNestedGrid(result.Value.TransactionViewModel);

            if (result.Value.TransactionViewModel == null)
            {
                return null;
            }

            return result.Value;
        }

        /// <summary>
        /// process true means the new-workflow path, which keeps a reload copy and treats the form
        /// as non-inbox. process false opens it as an inbox item. reload true pops the current
        /// popup before the new one is pushed, so the refreshed form replaces the old one instead
        /// of stacking on it.
        /// </summary>
        public async Task LoadWorkflowForm(TransactionAndWorkflowModel model, bool process, bool reload = false)
        {
            try
            {
                // Serializing once and deserializing twice gives two independent copies. Later
                // writes, such as RoutingId in HandleOnlineResult, then touch neither the caller's
                // model nor the reload copy.
                string modelJSON = JsonConvert.SerializeObject(model);

                if (process)
                {
                    ReloadTransactionWorkflowModel = JsonConvert.DeserializeObject<TransactionAndWorkflowModel>(modelJSON);
                }
                ActiveTransactionWorkflowModel = JsonConvert.DeserializeObject<TransactionAndWorkflowModel>(modelJSON);

                IsInbox = !process;

                // Passes the caller's model, not the copy. A null result skips the form entirely
                // with no message.
                var m = await GetRoutingViewModel(model, IsInbox);

                if (m != null)
                {
                    // Cleared before the form opens so an ad hoc user or activity left from a
                    // previous form is not attached to this one. Setting null does not fire an action.
                    AdhocUser = null;
                    SelectedActivity = null;

                    try
                    {
                        var value = JsonConvert.SerializeObject(m);
                        ActiveRoutingViewModel = JsonConvert.DeserializeObject<RoutingViewModel<TransactionViewModel>>(value);

                        // Form generation reads the global parameters from FormLogic, so they are
                        // copied in before GenerateForm. A null GlobalParameterList throws here,
                        // and the inner catch only logs it.
                        FormLogic.GlobalParameters = ActiveRoutingViewModel.TransactionViewModel.GlobalParameterList.ToList();

                        var test = m.TransactionViewModel.Form;

                        StackLayout docHeaderForm = null;

                        // Builds the form layout from the copied view model. The layout, the same
                        // FormLogic and this instance are handed to the popup.
                        docHeaderForm = await FormLogic.GenerateForm(ActiveRoutingViewModel);

                        // The routing actions of the view model become the choices offered by the
                        // floating action button.
                        var data = new FloatButtonData
                        {
                            ActionList = ActiveRoutingViewModel.RoutingActionList.ToList(),
                            Spacing = 60,
                            AnimationTime = 50,
                            ButtonColor = (Color)Application.Current.Resources["PrimaryColor"]
                        };

                        NewTransactionFormPopup = new NewTransactionFormPopup(docHeaderForm, model.ProcessName, FormLogic, data, this);

                        if (reload == true)
                        {
                            await App.PopPopup(typeof(NewTransactionFormPopup));
                        }

                        await App.PushPopup(NewTransactionFormPopup);
                    }
                    catch (Exception e)
                    {
                        // Failures while building or showing the form are only logged, with no
                        // toast. Failures before this point reach the outer catch, which also
                        // shows a warning toast.
                        Console.WriteLine(e.Message ?? "");
                    }
                }
            }
            catch (Exception e)
            {
                VisualHelper.Toast(e.Message, "warning.png");
                Console.WriteLine(e.Message ?? "");
            }

        }

        /// <summary>
        /// commandParameter must be an integer string, because it is parsed before any try block.
        /// The method gathers form fields, applies the activity's forced-field rules in order
        /// (signature, then comment, then attachment), and then decides between the ad hoc picker,
        /// the activity picker and ActionTransaction.
        /// </summary>
        public async void OnNextButtonClicked(string commandParameter)
        {
            
            var action = int.Parse(commandParameter);
            var canPass = true;
            var message = string.Empty;
            FieldView routingAttachment = null;

            FieldView routingCommentView = null;

            List<FieldView> signatureViews = new List<FieldView>();
            FieldView signature = null;

            try
            {
                // Makes one pass over the form. Later RoutingAttachment and RoutingComments fields
                // overwrite earlier ones, while every Signature field is collected.
                foreach (var key in FormLogic.ObjectsInForm.Keys)
                {
                    var i = (int)key;
                    if (FormLogic.ObjectsInForm[i].Type == FieldViewType.RoutingAttachment)
                    {
                        try
                        {
                            routingAttachment = FormLogic.ObjectsInForm[i];
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message ?? "");
                        }
                    }
                    if (FormLogic.ObjectsInForm[i].Type == FieldViewType.Signature)
                    {
                        try
                        {
                            signatureViews.Add(FormLogic.ObjectsInForm[i]);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message ?? "");
                        }
                    }
                    if (FormLogic.ObjectsInForm[i].Type == FieldViewType.RoutingComments)
                    {
                        try
                        {
                            routingCommentView = FormLogic.ObjectsInForm[i];
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message ?? "");
                        }
                    }

                }

                if (signatureViews.Count > 0)
                {
                    // Only the last signature field collected is checked against the "Force
                    // signature" rule.
                    signature = signatureViews.LastOrDefault();
                }

                // With "Force signature" set and a signature field present, the field is marked
                // required and passing depends only on whether its MediaFile exists. Without a
                // signature field the rule is not enforced.
                if (FormLogic.ActivityActions.ContainsKey("Force signature"))
                {
                    if (signature != null)
                    {
                        var signatureName = ValueHelper.Translate("Forms", signature.Field.FieldName, signature.Field.FieldName);

                        signature.IsRequired = true;
                        canPass = false;
                        canPass = ((Controls.Views.Signature)signature.FieldObject).MediaFile.Exists;

                        if (!canPass)
                        {
                            message = signatureName + " " + ValueHelper.Translate(null, "isRequired", "Signature is required");
                        }
                    }

                }



                // The comment rule runs only if the signature check passed. Each branch reads the
                // flag for its action. Action 1 is the Approve entry in RoutingActionTexts.
                // Actions without a branch here, such as Discard, have no comment rule. message is
                // set in every branch but is shown only when canPass ends false.
                if (canPass && routingCommentView != null)
                {
                    var x = ValueHelper.Translate("Forms", routingCommentView.Field.FieldName, routingCommentView.Field.FieldName);

                    if (action == 1)
                    {
                        canPass = CheckComment(FormLogic.ActivityActions.ContainsKey("Force comment when approving"), routingCommentView);
                        message = x + " " + ValueHelper.Translate(null, "isRequired", "Comment is required");
                    }
                    else if (action == (int)RoutingAction.AdHoc)
                    {
                        canPass = CheckComment(FormLogic.ActivityActions.ContainsKey("Force comment when adhoc"), routingCommentView);
                        message = x + " " + ValueHelper.Translate(null, "isRequired", "Comment is required");
                    }
                    else if (action == (int)RoutingAction.Hold)
                    {
                        canPass = CheckComment(FormLogic.ActivityActions.ContainsKey("Force comment when holding"), routingCommentView);
                        message = x + " " + ValueHelper.Translate(null, "isRequired", "Comment is required");
                    }
                    else if (action == (int)RoutingAction.Reply)
                    {
                        canPass = CheckComment(FormLogic.ActivityActions.ContainsKey("Force comment when replying"), routingCommentView);
                        message = x + " " + ValueHelper.Translate(null, "isRequired", "Comment is required");
                    }
                    else if (action == (int)RoutingAction.Resubmit)
                    {
                        canPass = CheckComment(FormLogic.ActivityActions.ContainsKey("Force comment when resubmitting"), routingCommentView);
                        message = x + " " + ValueHelper.Translate(null, "isRequired", "Comment is required");
                    }
                    else if (action == (int)RoutingAction.ResubmitToPrevious)
                    {
                        canPass = CheckComment(FormLogic.ActivityActions.ContainsKey("Force comment when resubmitting to previous pos"), routingCommentView);
                        message = x + " " + ValueHelper.Translate(null, "isRequired", "Comment is required");
                    }
                    else if (action == (int)RoutingAction.Back)
                    {
                        canPass = CheckComment(FormLogic.ActivityActions.ContainsKey("Force comment when back"), routingCommentView);
                        message = x + " " + ValueHelper.Translate(null, "isRequired", "Comment is required");
                    }
                    else if (action == (int)RoutingAction.ReturnToOriginator)
                    {
                        canPass = CheckComment(FormLogic.ActivityActions.ContainsKey("Force comment when returning to originator"), routingCommentView);
                        message = x + " " + ValueHelper.Translate(null, "isRequired", "Comment is required");
                    }
                }

                // The attachment rule applies only to actions outside the listed cases, such as
                // Approve and Resubmit, which fall to default. With no attachment field on the
                // form the rule passes.
                if (canPass == true && FormLogic.ActivityActions.ContainsKey("Force attachment"))
                {
                    switch (action)
                    {
                        case (int)RoutingAction.AdHoc:
                        case (int)RoutingAction.Reply:
                        case (int)RoutingAction.ReturnToOriginator:
                        case (int)RoutingAction.Discard:
                        case (int)RoutingAction.ReAllocate:
                        case (int)RoutingAction.Reassign:
                        case (int)RoutingAction.Wait:
                        case (int)RoutingAction.Back:
                        case (int)RoutingAction.Save:
                        case (int)RoutingAction.End:
                        case (int)RoutingAction.Hold:
                            break;
                        default:
                            if (routingAttachment != null)
                            {
                                var x = ValueHelper.Translate("Forms", routingAttachment.Field.FieldName, routingAttachment.Field.FieldName);

                                var fileUpload = ((Controls.Views.FileUpload)routingAttachment.FieldObject);

                                // At least one file must be newly added in this session. For
                                // example, two files that were already on the routing and none
                                // marked NewFile still block the action.
                                if (fileUpload.MediaFiles.Count == 0)
                                {
                                    canPass = false;
                                    message = x + " " + ValueHelper.Translate(null, "isRequired", "Attachment is required");
                                }
                                else
                                {
                                    var canpass = fileUpload.MediaFiles.Find(file =>
                                    {
                                        return file.NewFile == true;
                                    });

                                    if (canpass == null)
                                    {
                                        canPass = false;
                                        message = x + " " + ValueHelper.Translate(null, "isRequired", "Attachment is required");
                                    }
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception during the checks is only logged, and canPass keeps whatever value
                // it had, so the action may still go ahead.
                Console.WriteLine(e.Message ?? "");
            }
            // On failure the action buttons are shown again, ValidateForm marks the invalid
            // fields, the reason is toasted, and the floating button fades back in.
            if (canPass == false)
            {
                try
                {
                    FormLogic.NewTransactionFormPopup.DisplayActions("");

                    await FormLogic.ValidateForm();

                    VisualHelper.Toast(message, "warning.png");
                    await NewTransactionFormPopup.GetFloatingActionButton().FadeTo(1, 250);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message ?? "");
                }
            }
            else if (action == (int)RoutingAction.AdHoc)
            {
                var adHocUsers = await RoutingService.GetAdhocUsersAsync();

                if (adHocUsers.IsSuccess)
                {
                    if (adHocUsers.Value != null)
                    {
                        await App.PushPopup(new DisplayListPopup(adHocUsers.Value, this));
                    }
                    else
                    {
                        VisualHelper.Toast("Nothing to display");
                    }
                }
                else
                {
                    VisualHelper.Toast("Nothing to display");
                }

            }
            else if ((action == 7 && FormLogic.RoutingViewModel.NextActivityList.Count() > 1)
                || (action == (int)(RoutingAction.Approve) && FormLogic.RoutingViewModel.NextActivityList.Count() > 1))
            {
                var activityList = new List<Activity>();

                activityList.Add(new Activity() { Id = -1, ActivityId = -1, ActivityName = "Back" });

                foreach (var item in FormLogic.RoutingViewModel.NextActivityList)
                {
                    activityList.Add(item);
                }

                await NewTransactionFormPopup.DisplayActivities(activityList);
            }
            else
            {
                ActionTransaction(commandParameter);
            }
        }

        /// <summary>
        /// Returns true when the rule flag is off. When it is on, the field is marked required and
        /// IsValid becomes false for null, empty or whitespace-only text. For example, "  " gives
        /// false and "ok" gives true. An exception also yields true, so the action is not blocked.
        /// </summary>
        public bool CheckComment(bool isChecked, FieldView routingComment)
        {
            try
            {
                if (isChecked)
                {
                    routingComment.IsRequired = true;

                    if (string.IsNullOrWhiteSpace(routingComment.StringValue) || string.IsNullOrEmpty(routingComment.StringValue))
                    {
                        routingComment.IsValid = false;
                    }
                    else
                    {
                        routingComment.IsValid = true;
                    }

                    return routingComment.IsValid;
                }

                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
                return true;

            }
        }

        /// <summary>
        /// IsTakingAction guards against a second action starting while one is running. The
        /// action that set the guard clears it and AdhocUser when it ends; a rejected call leaves
        /// both alone.
        /// </summary>
        public async void ActionTransaction(string commandType)
        {   
            if (IsTakingAction == false)
            {
                IsTakingAction = true;

                var canPass = true;

                // An AdHoc command with no user chosen does nothing visible, but it still reaches
                // the reset of IsTakingAction and AdhocUser at the end.
                if (commandType == ((int)RoutingAction.AdHoc).ToString() && AdhocUser == null)
                {
                    canPass = false;
                }

                if (canPass)
                {
                    // Hides the floating button and action buttons and shows the activity
                    // indicator while the request runs. These animations are not awaited.
                    NewTransactionFormPopup.GetFloatingActionButton().FadeTo(0, 250);
                    var activityIndicator = NewTransactionFormPopup.GetActivityIndicator();
                    activityIndicator.IsVisible = true;
                    activityIndicator.FadeTo(1, 250);

                    foreach (var button in NewTransactionFormPopup.ButtonList)
                    {
                        button.FadeTo(0, 250);
                    }

                    var transactionViewModel = FormLogic.RoutingViewModel.TransactionViewModel;

                    // Collects the current form values into transaction data on FormLogic's
                    // routing view model before the save request is built from FormLogic.
                    var tranData = await ValueHelper.GenerateRoutingData(FormLogic);

                    transactionViewModel.TransactionData = tranData;

                    try
                    {
                        try { 
                            if (FormLogic.RoutingViewModel.NextActivityList.Count() <= 1)
                            {
                                foreach(var item in FormLogic.RoutingViewModel.NextActivityList)
                                {
                                    var x = item.ActivityId;
                                    break;
                                }
                            }} catch (Exception e)
                        {
                            Console.WriteLine(e.Message ?? "");
                        }

                        var routingSaveRequest = await ValueHelper.GetRoutingSaveRequest(FormLogic, int.Parse(commandType));

                        // This early return skips the reset at the end, so it clears
                        // IsTakingAction itself. AdhocUser is left as it is on this path.
                        if (routingSaveRequest == null)
                        {
                            VisualHelper.Toast(ValueHelper.Translate("toast", "routingsaverequesterror", "Your routing request could not be completed"));
                            await ReturnToForm();
                            NewTransactionFormPopup.ResetAfterError();
                            IsTakingAction = false;
                            return;
                        }

                        // A chosen ad hoc user and a selected activity override the matching
                        // fields of the built request.
                        if (AdhocUser != null)
                        {
                            routingSaveRequest.AdhocUserId = AdhocUser.UserId;
                        }

                        if (SelectedActivity != null)
                        {
                            routingSaveRequest.ActivityId = SelectedActivity.ActivityId;
                        }

                        // Stamps the request with local time. HandleOfflineResult stores the
                        // request with this stamp.
                        routingSaveRequest.WhenUpdated = DateTime.Now;

                        // In developer mode the full request is passed to FileSharingService
                        // before sending.
                        if (StaticValues.DeveloperMode)
                        {
                            await FileSharingService.ShareFileAsync("routingSaveRequest", routingSaveRequest);
                        }

                        var onlineResult = await App.GetService<IRoutingService>().RouteActionAsync(routingSaveRequest);

                        // A positive value is taken as the routing id assigned by the server. An
                        // error equal to the translated no-internet text, or "InReview", is
                        // handled as offline and queued. Other failures show the error. A
                        // successful result with a value of zero or less takes none of these
                        // branches.
                        if (onlineResult.Value > 0)
                        {
                            await HandleOnlineResult(onlineResult.Value, commandType);
                            NewTransactionFormPopup.ResetAfterError();
                        }
                        else if (onlineResult.Error == ValueHelper.Translate("toast", "noInternet", AppResources.toast_NoInternet) || onlineResult.Error == "InReview")
                        {
                            await HandleOfflineResult(routingSaveRequest, commandType);
                            NewTransactionFormPopup.ResetAfterError();
                        }
                        else
                        {
                            if (!onlineResult.IsSuccess)
                            {
                                await HanleErrorResult(onlineResult.Error);
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        await ReturnToForm();
                        VisualHelper.Toast(e.Message, "warning.png");
                    }
                }

                // Reached on every path except the early return above, so the next action can
                // start and a stale ad hoc user is not reused.
                IsTakingAction = false;
                AdhocUser = null;
            }
        }

        /// <summary>
        /// Starts from the routing's existing attachments and appends one entry for each negative
        /// file store id in the first RoutingAttachment field. Entries get negative ids counting
        /// down from the list size. For example, with 2 existing attachments and StringValue
        /// "15,-3,-4", 15 is skipped, -3 gets id -3 and -4 gets id -4. With no attachment field the
        /// result is an empty list.
        /// </summary>
        public List<RoutingAttachment> GetRoutingAttachmentList(int activityId, long routingId)
        {
            var output = new List<RoutingAttachment>();

            foreach (var key in FormLogic.ObjectsInForm.Keys)
            {
                var i = (int)key;

                if (FormLogic.ObjectsInForm[i].Type == FieldViewType.RoutingAttachment)
                {
                    var routingAttachmentList = ActiveRoutingViewModel.Routing.RoutingAttachmentList.ToList();

                    // No attachment (an empty StringValue) gives no entry.
                    var fileStoreIdList = FormLogic.ObjectsInForm[i].StringValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (var fileStoreId in fileStoreIdList)
                    {
                        // int.Parse throws on a non-numeric entry.
                        if (int.Parse(fileStoreId) < 0)
                        {
                            var routingAttachmentId = (routingAttachmentList.Count + 1) * -1;

                            var addedItem = new RoutingAttachment
                            {
                                Id = routingAttachmentId,
                                RoutingAttachmentId = routingAttachmentId,
                                ActivityId = activityId,
                                RoutingId = routingId,
                                FileStoreId = long.Parse(fileStoreId),
                                WhenUpdated = DateTime.Now
                            };

                            routingAttachmentList.Add(addedItem);
                        }
                    }

                    output = routingAttachmentList;
                    break;

                }
            }

            return output;
        }
        /// <summary>
        /// Records the new routing id, restores the form, closes the popup and toasts the action's
        /// message with "{{area}}" replaced by the id. For example, command "1" with id 42 shows
        /// the submitted message containing 42. Inbox forms then return to WorkflowInboxPage. New
        /// forms either reopen blank from ReloadTransactionWorkflowModel or go to NewWorkflowPage.
        /// </summary>
        public async Task HandleOnlineResult(int routingId, string commandType)
        {
            try
            {
                ActiveTransactionWorkflowModel.RoutingId = routingId;
                await ReturnToForm();
                await App.PopPopup(typeof(NewTransactionFormPopup));
                VisualHelper.Toast(RoutingActionTexts[commandType]
                    .Replace("{{area}}", ActiveTransactionWorkflowModel.RoutingId.ToString()));
                
                if (!IsInbox)
                {

                    if (StaticValues.ReloadPage)
                    {
                        await LoadWorkflowForm(ReloadTransactionWorkflowModel, true, true);
                    }
                    else
                    {
                        await MainPage.NavigateFromMenu("NewWorkflowPage");
                    }
                }
                else
                {
                    await MainPage.NavigateFromMenu("WorkflowInboxPage");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
        }

        public async Task HandleOfflineResult(RoutingSaveRequest<TransactionViewModel> routingSaveRequest, string commandType)
        {
            try
            {
                // The stored form id decides which cached routing view model replaces
                // ActiveRoutingViewModel. If reading the cache fails, the current one is kept.
                var path = Preferences.Get(StaticValues.CurrentFormId, string.Empty);
                var cacheBlob = String.Empty;

                if (!String.IsNullOrEmpty(path))
                {
                    if (path.Contains(StaticValues.AddNewWorkflow))
                    {
                        cacheBlob = string.Format("{0}{1}", StaticValues.InboxRoutingModel, (int)FunctionTypes.NewWorkflow);
                    }
                    try
                    {
                        ActiveRoutingViewModel = await BlobCache.UserAccount.GetObject<RoutingViewModel<TransactionViewModel>>(cacheBlob);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message ?? "");
                    }
                }

                var test = JsonConvert.SerializeObject(ActiveRoutingViewModel);

                // Overwrites the view model with the submitted data and attachments, so a reopened
                // form shows what was queued.
                ActiveRoutingViewModel.TransactionViewModel.TransactionData = routingSaveRequest.TransactionData.TransactionData;
                ActiveRoutingViewModel.Routing.RoutingAttachmentList = GetRoutingAttachmentList(routingSaveRequest.ActivityId, routingSaveRequest.RoutingId);
                ActiveRoutingViewModel.TransactionViewModel.Form.WhenUpdated = DateTime.Now;

                // A routing id of 0 means the workflow does not yet exist on the server. Such
                // requests are queued under StaticValues.OffLineWorkflowId.
                var routingId = ActiveTransactionWorkflowModel.RoutingId;
                if (routingId == 0)
                {
                    routingId = StaticValues.OffLineWorkflowId;
                }

                // Requests are appended per routing id, so a list keeps the order in which the
                // actions were taken. SaveCacheTransactions then persists the whole cache.
                if (CacheService.CacheTransactions.RoutingSaveRequests.ContainsKey(routingId))
                {
                    CacheService.CacheTransactions.RoutingSaveRequests[routingId].Add(routingSaveRequest);
                }
                else
                {
                    CacheService.CacheTransactions.RoutingSaveRequests.Add(routingId, new List<RoutingSaveRequest<TransactionViewModel>> { routingSaveRequest });
                }

                await CacheService.SaveCacheTransactions();
                await ReturnToForm();
                await App.PopPopup(typeof(NewTransactionFormPopup));

                // The offline toast is not shown in review mode.
                if (!StaticValues.InReview)
                {
                    VisualHelper.Toast(ValueHelper.Translate("toast", "offline", "Offline:" + " ")
                      + RoutingActionTexts[commandType]
                      .Replace("{{area}}", ActiveTransactionWorkflowModel.RoutingId.ToString()));
                }

                // For inbox forms, or when ReloadPage is off, Init resets FormLogic and the form
                // is reopened from ActiveTransactionWorkflowModel with process false. That also
                // sets IsInbox to true and fetches the routing view model again.
                if (IsInbox || !StaticValues.ReloadPage)
                {
                    Init();
                    await LoadWorkflowForm(ActiveTransactionWorkflowModel, false);


                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
                VisualHelper.Toast(e.Message, "warning.png");
            }
        }

        /// <summary>
        /// Shows the server error as a warning toast, hides the fourth grid element and shows the
        /// eighth (Rest.Item1) returned by GetGridElements. It restores the form even when those
        /// steps throw.
        /// </summary>
        public async Task HanleErrorResult(string responseString)
        {

            try
            {
                VisualHelper.Toast(responseString, "warning.png", false, 10);

                var formElements = NewTransactionFormPopup.GetGridElements();

                await formElements.Item4.FadeTo(0, 250);
                formElements.Item4.IsVisible = false;

                await formElements.Rest.Item1.FadeTo(1, 250);
                formElements.Rest.Item1.IsVisible = true;

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }


            await ReturnToForm();
        }


        /// <summary>
        /// Runs synchronously although it returns a Task. It hides the activity indicator and shows
        /// the action buttons again.
        /// </summary>
        public async Task ReturnToForm()
        {
            NewTransactionFormPopup.GetActivityIndicator().IsVisible = false;
            FormLogic.NewTransactionFormPopup.DisplayActions("");
        }
    }
}
