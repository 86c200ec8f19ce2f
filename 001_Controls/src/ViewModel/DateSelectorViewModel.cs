using System;
using Controls.Helpers;
using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    /// <summary>
    /// View model for a date picker. Value is stored as "yyyy-MM-dd" and shown in
    /// StaticValues.DateFormat.
    /// </summary>
    public class DateSelectorViewModel : ControlBaseViewModel
    {
        public DateSelectorViewModel()
        {
            // Today with 1 second is the "untouched" marker: picked dates have no time part, so
            // this date never writes into Value.
            this.DateTime = DateTime.Today.AddSeconds(1);
            this.PickDateCommand = new Command(this.PickDate);
            this.StringValue = string.Empty;
        }
        public string StringValue
        {
            get
            {
                return this.stringValue;
            }
            set
            {
                this.stringValue = value;
                Changed("StringValue");
            }
        }
        public DateTime DateTime
        {
            get
            {
                return this.dateTime;
            }
            set
            {
                if (value != this.dateTime)
                {
                    this.dateTime = value;
                    Changed("DateTime");
                    if (value != DateTime.Today.AddSeconds(1))
                    {
                        this.StringValue = value.ToString(StaticValues.DateFormat);
                        this.Value = value.ToString(ValueFormat);
                    }
                }
            }
        }
        public DatePicker DatePicker { get; set; }
        private string stringValue { get; set; }
        private DateTime dateTime { get; set; }
        private const string ValueFormat = "yyyy-MM-dd";

        public Command PickDateCommand { get; }

        /// <summary>
        /// Value is read as a date (a time part is dropped), else as Unix seconds; text that fits
        /// neither leaves DateTime unchanged.
        /// </summary>
        public override void DisplayValue()
        {
            if (!string.IsNullOrEmpty(this.Value) && this.Value != this.DateTime.ToString(ValueFormat))
            {
                if (DateTime.TryParse(this.Value, out DateTime dateValue))
                {
                    this.DateTime = dateValue.Date;
                }
                else if (double.TryParse(this.Value, out double seconds))
                {
                    this.DateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToLocalTime().Date;
                }
            }
            base.DisplayValue();
        }

        private async void PickDate(object obj)
        {
            if (!this.IsReadOnly)
            {
                // The short delay lets the popup or layout settle before focus opens the native
                // picker.
                await Processor.Delay(100);
                ((VisualElement)this.DatePicker).Focus();
            }
        }
    }
}
