/*
 * Popup page that fills its XAML-set view model with heading, color and option views, and exposes
 * that view model's completion source as Task.
 */
using Controls.ViewModel.Popups;
using Controls.Views.Popups.PopupContents;

using Rg.Plugins.Popup.Pages;

using System;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Controls.Views.Popups;

[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
public partial class PromptPopup : PopupPage {
    public PromptPopup(PromptOption[] options, string heading, Color color) {
        InitializeComponent();

        // Expects the XAML to set a PromptViewModel as BindingContext.
        PromptViewModel = (PromptViewModel) BindingContext;
        PromptViewModel.Color = color;
        PromptViewModel.PropmtHeading = heading;
        PromptViewModel.BuildGuid(options, optionStackLayout);

        Init();
    }

    public TaskCompletionSource<string> Task { get => PromptViewModel.Task; set => PromptViewModel.Task = value; }

    PromptViewModel PromptViewModel { get; set; }

    async void Init() {
        // Width stays below 300 until layout runs (it starts at -1), so this polls every 200 ms; a
        // width of exactly 300 leaves the height unset.
        while (Width < 300) {
            await Controls.Helpers.Processor.Delay(200);
        }

        if (Width > 300) {
            mainGrid.HeightRequest = Height;
        }
    }
}
