/*
 * Links a time picker to the view model in the binding context, handing the view model the picker
 * and copying the picked time into it when the picker loses focus.
 */
using Controls.Common;
using Controls.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSelector : ControlView
    {
        public TimeSelector()
        {
            InitializeComponent();
            Init();
            // BindingContext must already hold a TimeSelectorViewModel at this point, or the cast
            // throws.
            TimeSelectorViewModel = (TimeSelectorViewModel)BindingContext;
            TimeSelectorViewModel.TimePicker = XamarinTimePicker;
        }

        public TimeSelectorViewModel TimeSelectorViewModel { get; set; }

        private void XamarinTimePicker_Unfocused(object sender, FocusEventArgs e)
        {
            // Seconds of exactly 1 are cleared before storing, so 10:30:01 becomes 10:30:00, and
            // the equality check below is skipped.
            if (XamarinTimePicker.Time.Seconds == 1)
            {
                TimeSelectorViewModel.Time = new TimeSpan(XamarinTimePicker.Time.Hours, XamarinTimePicker.Time.Minutes, 0);
                return;
            }

            if (XamarinTimePicker.Time != TimeSelectorViewModel.Time)
            {
                TimeSelectorViewModel.Time = XamarinTimePicker.Time;
            }
        }
    }
}
