/*
 * Shows a form's StackLayout in a scrollable popup with a floating action button that fans out one
 * button per routing action or per activity. The constructor gives the FormLogic references to the
 * floating button and to the popup. It builds the view model from the workflow logic when one is
 * passed, and from the form logic otherwise. Init then places the button, loads translations from
 * the user cache and hides the button when the license preference is false. Taps go through
 * DisplayActions, which opens or closes the fan by comparing CurRotation with RotationAmount, and
 * chosen actions or activities go to the view model.
 */
using Akavache;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.ViewModels;
using Xamarin.Essentials;
using Microsoft.AspNetCore.SignalR.Client;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// ReSharper disable AsyncConverter.AsyncAwaitMayBeElidedHighlighting

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTransactionFormPopup : PopupPage
    {
        #region  Properties

        private FloatButtonData FloatButtonData { get; set; }
        /// <summary>
        /// Also serves as the open/closed flag: it equals RotationAmount while the fan is closed
        /// and 0 while it is open, and each toggle rotates the button to the current value.
        /// </summary>
        private double CurRotation { get; set; }
        private double RotationAmount { get; set; }
        public List<Button> ButtonList { get; set; }
        /// <summary>
        /// Keyed by the activity id as a string; PickActivityFromList removes every entry together
        /// with its button.
        /// </summary>
        public Dictionary<string, Button> ActivityListButtons { get; set; }
        /// <summary>
        /// Entries are never removed, so activities persist across DisplayActivities calls; for a
        /// repeated id only the first activity is kept.
        /// </summary>
        public Dictionary<string, Activity> ActivityList { get; set; }
        /// <summary>
        /// While true, ClosePopup does nothing and closing is left to the command installed by
        /// SetCancelCommand.
        /// </summary>
        public bool IsCustomCloseCommand { get; set; }


        private Command<string> DisplayActionsCommand { get; }
        private Command<string> ActionPickedCommand { get; }
        private Command<string> PickActivityFromListCommand { get; }
        public Command ShareDataCommand { get; }
        public FormLogic FormLogic { get; set; }

        /// <summary>
        /// Re-entrancy guard: a tap that arrives while DisplayActions is still animating is
        /// ignored.
        /// </summary>
        private bool IsTapped { get; set; }
        private TranslationList TranslationList { get; set; }

        #endregion

        #region  Constructor

        public NewTransactionFormPopup(
         StackLayout stackLayout,
         string heading,
         FormLogic transactionLogic,
         FloatButtonData floatButtonData,
         WorkflowLogic workflowLogic = null)
        {
            // Must run first, because every named element used below is created here.
            InitializeComponent();

            VisualHelper.SetPageSize(MainStackLayout);
            VisualHelper.SetPageSize(BackGroundFrame);

            MainScrollView.Content = stackLayout;

            Heading.Text = heading;
            ActionPickedCommand = new Command<string>(ActionPicked);
            DisplayActionsCommand = new Command<string>(DisplayActions);

            PickActivityFromListCommand = new Command<string>(PickActivityFromList);

            ShareDataCommand = new Command(ShareData);
            // Lets the form logic show, hide and fade the floating button and call back into this
            // popup.
            transactionLogic.FloatingActionButton = FloatingActionButton;

            transactionLogic.NewTransactionFormPopup = this;

            // A workflow logic, when supplied, takes precedence over the form logic as the view
            // model's source.
            if (workflowLogic != null)
            {
                BindingContext = new NewTransactionFormPopupViewModel(workflowLogic);
            }
            else
            {
                BindingContext = new NewTransactionFormPopupViewModel(transactionLogic);
            }


            if (transactionLogic != null)
            {
                FormLogic = transactionLogic;
            }

            ButtonList = new List<Button>();

            // In developer mode the debug area is shown, and tapping it shares the form data
            // through FormLogic.
            if (StaticValues.DeveloperMode)
            {
                DebugLayout.IsVisible = true;
                DebugTapGestureRecognizer.Command = ShareDataCommand;
            }

            // Init is async void, so the constructor returns before the translations have loaded.
            Init(floatButtonData);
        }

        async void Init(FloatButtonData floatButtonData)
        {
            // Offsets are measured from the main page size; for a 400-wide page the button sits at
            // X 320, or at 300 on iOS, where the button is also larger.
            FloatingActionButton.TranslationX = Application.Current.MainPage.Width - 80;
            FloatingActionButton.TranslationY = Application.Current.MainPage.Height - 80;

            ActivityIndicator.TranslationX = Application.Current.MainPage.Width - 80;
            ActivityIndicator.TranslationY = Application.Current.MainPage.Height - 80;

            if (Device.RuntimePlatform == "iOS")
            {
                FloatingActionButton.TranslationX = Application.Current.MainPage.Width - 100;
                FloatingActionButton.TranslationY = Application.Current.MainPage.Height - 100;

                ActivityIndicator.TranslationX = Application.Current.MainPage.Width - 100;
                ActivityIndicator.TranslationY = Application.Current.MainPage.Height - 100;

                FloatingActionButton.CornerRadius = 15;
                FloatingActionButton.WidthRequest = 65;
                FloatingActionButton.HeightRequest = 65;
            }

            ActivityIndicator.IsVisible = false;
            IsTapped = false;

            // CurRotation starts equal to RotationAmount, so the first tap opens the fan.
            RotationAmount = 225;
            CurRotation = RotationAmount;
            // The "tapped" parameter is passed through but DisplayActions does not read it.
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = DisplayActionsCommand,
                CommandParameter = "tapped"
            };
            FloatingActionButton.GestureRecognizers.Add(tapGestureRecognizer);



            FloatButtonData = floatButtonData;

            try
            {
                // A cache miss or a read error leaves an empty TranslationList instead of null.
                TranslationList = await BlobCache.UserAccount.GetObject<TranslationList>(StaticValues.Translations);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
                TranslationList = new TranslationList();
            }

            // The default is true, so a missing preference keeps the button; on false the early
            // return leaves it hidden.
            if (Preferences.Get(StaticValues.ValidLicense, true) == false)
            {
                FloatingActionButton.IsVisible = false;
                return;
            }
            FloatingActionButton.IsVisible = true;
        }
        #endregion

        #region  Actions

        /// <summary>
        /// Toggles the action fan when there are several actions, or picks the single action
        /// directly, and clears IsTapped at the end whatever happens.
        /// </summary>
        public async void DisplayActions(string str)
        {
            if (IsTapped)
            {
                return;
            }
            try
            {
                if (IsTapped == false)
                {
                    IsTapped = true;
                    // Only a fully opaque button responds, so taps during a fade-in or while it is
                    // faded out do nothing.
                    if (FloatingActionButton.Opacity == 1)
                    {
                        if (FloatButtonData.ActionList.Count > 1)
                        {
                            try
                            {
                                // Rotation and background fade are not awaited, so they run
                                // alongside the button slides; with 3 actions the fade takes 300
                                // ms.
                                FloatingActionButton.RotateTo(CurRotation, 500, Easing.BounceOut);
                                BackGroundFrame.IsVisible = true;
                                BackGroundFrame.FadeTo(0.45, (uint)(FloatButtonData.ActionList.Count * 100));


                                // Still at the closed value, so this tap opens the fan and records
                                // the open state by setting CurRotation to 0.
                                if (CurRotation == RotationAmount)
                                {
                                    CurRotation = 0;
                                    ButtonList = new List<Button>();
                                    for (var i = 0; i < FloatButtonData.ActionList.Count; i++)
                                    {
                                        // With the floating button at Y 600 and Spacing 60, button
                                        // 0 sits at 615 and button 1 at 555, stacking upward.
                                        var posy = GetPosY(i);

                                        // The CommandParameter carries the routing action id as
                                        // text, which ActionPicked passes on to the view model.
                                        var button = new Button
                                        {
                                            Text = ValueHelper.Translate(null, FloatButtonData.ActionList[i].RoutingActionName,
                                            FloatButtonData.ActionList[i].RoutingActionName, null) ?? "",
                                            FontSize = LableHelper.Small,
                                            Command = ActionPickedCommand,
                                            CommandParameter =
                                            string.Format("{0}", FloatButtonData.ActionList[i].RoutingActionId),
                                            TranslationX = FloatingActionButton.TranslationX,
                                            TranslationY = posy,
                                            CornerRadius = 20,
                                            HeightRequest = 50,
                                            WidthRequest = (Application.Current.MainPage.Width * 0.6),
                                            Padding = new Thickness(0, 0, 0, 0),
                                            Margin = new Thickness(0, 0, 0, 0),
                                            BackgroundColor = FloatButtonData.ButtonColor
                                        };

                                        // A command supplied in FloatButtonData replaces
                                        // ActionPickedCommand, so the view model is then not
                                        // called from here.
                                        if (FloatButtonData.ButtonCommand != null)
                                        {
                                            button.Command = FloatButtonData.ButtonCommand;
                                        }

                                        ButtonList.Add(button);
                                        AbsoluteLayout.Children.Add(button);
                                        // The target X is meant to put the button's right edge 10
                                        // units left of the floating button, using whatever Width
                                        // the button reports at this moment.
                                        var translationXPos = FloatingActionButton.TranslationX - button.Width - 10;

                                        // Each slide is awaited, so buttons appear one after
                                        // another instead of all at once.
                                        await button.TranslateTo(translationXPos, posy, FloatButtonData.AnimationTime, Easing.SinOut);
                                    }
                                }
                                else
                                {
                                    CurRotation = RotationAmount;

                                    BackGroundFrame.FadeTo(0, (uint)(FloatButtonData.ActionList.Count * 100));
                                    // Closing walks the list in reverse, so the most recently
                                    // shown button leaves first; each is animated and then removed
                                    // from the layout.
                                    for (var i = ButtonList.Count - 1; i > -1; i--)
                                    {
                                        var posy = GetPosY(i);

                                        await ButtonList[i].TranslateTo(ButtonList[i].TranslationX, posy,
                                          FloatButtonData.AnimationTime, Easing.SinIn);
                                        AbsoluteLayout.Children.Remove(ButtonList[i]);
                                    }
                                    // The overlay is hidden only after every button has gone, even
                                    // though its fade was not awaited.
                                    BackGroundFrame.IsVisible = false;
                                }
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message ?? "");
                            }
                        }
                        else
                        {
                            var action = FloatButtonData.ActionList[0].RoutingActionId;
                            ActionPicked(action.ToString());
                        }
                    }

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
            // Reached after every path, including caught errors, so later taps work again.
            IsTapped = false;
        }

        /// <summary>
        /// Exposes the named layout elements as a tuple, in the order returned, so other code can
        /// change the edit, copy, delete and cancel UI.
        /// </summary>
        public (Button, Button, Button, Frame, ScrollView, Grid, StackLayout, Frame)
          GetGridElements()
        {
            return (EditButton, CopyButton, DeleteButton, BackGroundFrame, MainScrollView, GridEditLayout, CancelLayout, FloatingActionButton);
        }

        public Frame GetFloatingActionButton()
        {
            return FloatingActionButton;
        }

        public ActivityIndicator GetActivityIndicator()
        {
            return ActivityIndicator;
        }

        /// <summary>
        /// Replaces the action fan with one button per activity, hides the floating button and
        /// records each button and activity by id for PickActivityFromList.
        /// </summary>
        public async Task DisplayActivities(List<Activity> activities)
        {
            if (ActivityListButtons == null)
            {
                ActivityListButtons = new Dictionary<string, Button>();
            }

            if (ActivityList == null)
            {
                ActivityList = new Dictionary<string, Activity>();
            }

            // Marks the fan as closed, so the next DisplayActions tap opens the action list again.
            CurRotation = RotationAmount;

            FloatingActionButton.RotateTo(CurRotation, 500, Easing.BounceOut);
            FloatingActionButton.IsVisible = false;
            if (activities.Find(x => x.ActivityId == -1) != null)
            {
                FloatingActionButton.IsVisible = false;
            }
            BackGroundFrame.IsVisible = true;

            BackGroundFrame.FadeTo(0.45, (uint)(FloatButtonData.ActionList.Count * 100));

            // The action buttons are removed from the layout, but ButtonList still holds them.
            for (var i = ButtonList.Count - 1; i > -1; i--)
            {
                AbsoluteLayout.Children.Remove(ButtonList[i]);
            }

            var count = 0;
            // count, not the activity id, sets the vertical position, so buttons stack in list
            // order.
            foreach (var activity in activities)
            {
                var posy = GetPosY(count);

                var button = new Button
                {
                    Text = ValueHelper.Translate(null, activity.ActivityName, activity.ActivityName, null) ?? "",
                    FontSize = LableHelper.Small,
                    Command = PickActivityFromListCommand,
                    CommandParameter =
                    string.Format("{0}", activity.ActivityId),
                    TranslationX = FloatingActionButton.TranslationX,
                    TranslationY = posy,
                    CornerRadius = 20,
                    HeightRequest = 50,
                    WidthRequest = (Application.Current.MainPage.Width * 0.6),
                    Padding = new Thickness(0, 0, 0, 0),
                    Margin = new Thickness(0, 0, 0, 0),
                    BackgroundColor = FloatButtonData.ButtonColor
                };

                var t = button;
                if (FloatButtonData.ButtonCommand != null)
                {
                    t.Command = FloatButtonData.ButtonCommand;
                }

                // For a repeated id only the first button is recorded, although every button is
                // added to the layout.
                if (!ActivityListButtons.ContainsKey(activity.ActivityId.ToString()))
                {
                    ActivityListButtons.Add(activity.ActivityId.ToString(), t);
                }
                if (!ActivityList.ContainsKey(activity.ActivityId.ToString()))
                {
                    ActivityList.Add(activity.ActivityId.ToString(), activity);
                }

                AbsoluteLayout.Children.Add(t);
                var translationXPos = FloatingActionButton.TranslationX - button.Width - 10;

                // Awaited per button, so the activity buttons slide in one by one.
                await t.TranslateTo(translationXPos, posy, FloatButtonData.AnimationTime, Easing.SinOut);
                count++;
            }
        }
        /// <summary>
        /// An id of "-1" is a back entry: no activity is sent to the view model; the buttons are
        /// removed and the floating button comes back and opens the action fan again.
        /// </summary>
        public async void PickActivityFromList(string actionId)
        {
            // The keys are copied first, because the loop removes entries and enumerating the live
            // Keys collection while changing the dictionary would throw.
            var activityListButtonsCopy = ActivityListButtons.Keys.ToArray();

            if (actionId != "-1")
            {
                // An exact type match is required, so a subclass of the view model would not
                // receive the selection.
                if (BindingContext.GetType() == typeof(NewTransactionFormPopupViewModel))
                {
                    ((NewTransactionFormPopupViewModel)BindingContext).ActivitySelected(ActivityList[actionId]);
                }
            }

            foreach (var key in activityListButtonsCopy)
            {
                try
                {
                    // Errors are caught per key, so one failed removal does not stop the others.
                    AbsoluteLayout.Children.Remove(ActivityListButtons[key]);
                    ActivityListButtons.Remove(key);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message ?? "");
                }
            }

            if (actionId == "-1")
            {
                FloatingActionButton.IsVisible = true;
                FloatingActionButton.FadeTo(1, 250);
                // DisplayActions only acts on a fully opaque button, and the fade above is not
                // awaited.
                DisplayActions(string.Empty);
            }
        }

        /// <summary>
        /// Brings the floating button back and hides the overlay after a failed step.
        /// </summary>
        public void ResetAfterError()
        {
            FloatingActionButton.IsVisible = true;
            FloatingActionButton.FadeTo(1, 250);
            BackGroundFrame.IsVisible = false;
        }

        /// <summary>
        /// Any earlier recognizers on CancelLayout are cleared, so only the given command runs, and
        /// IsCustomCloseCommand stops ClosePopup from closing the page as well.
        /// </summary>
        public void SetCancelCommand(Command command)
        {
            IsCustomCloseCommand = true;
            var tapGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = command
            };
            CancelLayout.GestureRecognizers.Clear();
            CancelLayout.GestureRecognizers.Add(tapGestureRecognizer);
        }

        /// <summary>
        /// Shrinks the main layout by 200, then restores it after 100 ms pauses to force a new
        /// layout pass, then places the floating button and indicator again as Init does.
        /// </summary>
        public async void ResizePage()
        {
            await MainPageHelper.Wait(100);
            MainStackLayout.HeightRequest = Height - 200;
            await MainPageHelper.Wait(100);
            MainStackLayout.HeightRequest = Height;

            FloatingActionButton.TranslationX = Application.Current.MainPage.Width - 80;
            FloatingActionButton.TranslationY = Application.Current.MainPage.Height - 80;

            ActivityIndicator.TranslationX = Application.Current.MainPage.Width - 80;
            ActivityIndicator.TranslationY = Application.Current.MainPage.Height - 80;

            if (Device.RuntimePlatform == "iOS")
            {
                FloatingActionButton.TranslationX = Application.Current.MainPage.Width - 100;
                FloatingActionButton.TranslationY = Application.Current.MainPage.Height - 100;

                ActivityIndicator.TranslationX = Application.Current.MainPage.Width - 100;
                ActivityIndicator.TranslationY = Application.Current.MainPage.Height - 100;

                FloatingActionButton.CornerRadius = 15;
                FloatingActionButton.WidthRequest = 65;
                FloatingActionButton.HeightRequest = 65;
            }
        }

        #endregion

        #region StaticHelpers

        /// <summary>
        /// Forwards the routing action id to the view model only when the binding context is
        /// exactly NewTransactionFormPopupViewModel.
        /// </summary>
        private void ActionPicked(string action)
        {
            if (BindingContext.GetType() == typeof(NewTransactionFormPopupViewModel))
            {
                ((NewTransactionFormPopupViewModel)BindingContext).OnNextButtonClicked(action);
            }
        }

        private void ClosePopup(object sender, EventArgs e)
        {
            if (IsCustomCloseCommand == false)
            {
                // The returned task is discarded, so this handler does not wait for the popup to
                // close.
                _ = App.PopPopup(typeof(NewTransactionFormPopup));
            }
        }

        /// <summary>
        /// Goes 15 below the floating button's Y for index 0 and rises by one Spacing per index;
        /// with Y 500 and Spacing 55, index 2 gives 405.
        /// </summary>
        private double GetPosY(int i)
        {
            return FloatingActionButton.TranslationY + 15 - (FloatButtonData.Spacing * i);
        }

        private void ShareData(object obj)
        {
            // The share task is started but not awaited.
            FormLogic.ShareDataAsync();
        }
        #endregion
    }
}
