/*
 * Hands the XAML DatePicker to the bound view model and, when the picker loses focus, copies its
 * date into the view model's DateTime.
 */
using System;
using Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DateSelector : ControlView
    {
        public DateSelector()
        {
            InitializeComponent();

            Init();

            // BindingContext must already hold a DateSelectorViewModel here; a null context fails
            // on the next line.
            this.DateSelectorViewModel = (ViewModel.DateSelectorViewModel)this.BindingContext;
            this.DateSelectorViewModel.DatePicker = this.XamarinDatePicker;
        }

        public ViewModel.DateSelectorViewModel DateSelectorViewModel { get; }

        private void XamarinDatePicker_Unfocused(object sender, FocusEventArgs e)
        {
            // Today plus one second is written back as plain today, skipping the comparison below.
            if (this.XamarinDatePicker.Date == DateTime.Today.AddSeconds(1))
            {
                this.DateSelectorViewModel.DateTime = DateTime.Today;
                return;
            }
            if (this.XamarinDatePicker.Date != this.DateSelectorViewModel.DateTime)
            {
                this.DateSelectorViewModel.DateTime = this.XamarinDatePicker.Date;
            }
        }
    }
}
