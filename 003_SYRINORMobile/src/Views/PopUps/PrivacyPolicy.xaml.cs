using System;
using System.Threading.Tasks;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicy
    {
        /// <summary>
        /// The caller awaits source.Task; this page completes it with true on accept or false on
        /// cancel. Only the first of these paths to run sets the result; later calls are ignored.
        /// </summary>
        public PrivacyPolicy(TaskCompletionSource<bool> source)
        {
            // Must run first: it builds the BindingContext view model and the named elements used
            // below.
            InitializeComponent();

            TaskcompletionSource = source;

            VisualHelper.SetPageSize(MainGrid);
            VisualHelper.SetPageSize(ScrollLayout);
        }

        private TaskCompletionSource<bool> TaskcompletionSource
        {
            get => PrivacyPolicyViewModel.TaskcompletionSource;
            set => PrivacyPolicyViewModel.TaskcompletionSource = value;
        }

        /// <summary>
        /// Casts BindingContext, so replacing it with another type makes every access throw.
        /// </summary>
        private PrivacyPolicyViewModel PrivacyPolicyViewModel => (PrivacyPolicyViewModel)BindingContext;

        private async void Button_Clicked(object sender, EventArgs e)
        {
            TaskcompletionSource.TrySetResult(true);
        }


        public async void Cancel()
        {
            TaskcompletionSource.TrySetResult(false);
        }
    }
}
