/*
 * Backs a time field that shows and stores the time as "HH:mm". Setting Time writes that text into
 * StringValue and Value, except for the placeholder time built from the current hour and minute
 * plus one second. The constructor sets that placeholder, so StringValue starts empty.
 * DisplayValue turns Value back into Time, accepting a date-time string, a time span or a number
 * of seconds since 1970-01-01 UTC. ValidateMinMaxValues compares the time, as fractional hours,
 * with MinValue and MaxValue (0 and 24 by default). PickTimeCommand focuses the TimePicker after a
 * short delay.
 */
using System;
using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    public class TimeSelectorViewModel : ControlBaseViewModel
    {
        public TimeSelectorViewModel()
        {
            int maxHours = 24;
            // The one-second part marks the placeholder; times that DisplayValue builds from a
            // date or a number have zero seconds, so they never match it.
            this.Time = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 1);
            this.PickTimeCommand = new Command(this.PickTime);
            this.StringValue = string.Empty;
            this.MinValue = (decimal)(0);
            this.MaxValue = (decimal)(maxHours);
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
        public TimeSpan Time
        {
            get
            {
                return this.time;
            }
            set
            {
                // The span's ticks become a DateTime on 1 January of year 1, so only the time of
                // day is formatted; 13:05 gives "13:05".
                DateTime d = new DateTime((value).Ticks);
                if (value != this.time)
                {
                    this.time = value;
                    Changed("Time");
                    // The comparison uses the clock at the moment of setting, so the placeholder
                    // check depends on the current minute.
                    if (value != new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 1))
                    {
                        this.StringValue = d.ToString("HH:mm");
                        this.Value = d.ToString("HH:mm");
                    }
                }
            }
        }
        public TimePicker TimePicker { get; set; }
        private string stringValue { get; set; }
        private TimeSpan time { get; set; }

        public Command PickTimeCommand { get; }

        public override void DisplayValue()
        {
            try
            {

                DateTime localTime = new DateTime(this.Time.Ticks);
                // Parsing runs only when Value differs from the text of the current Time.
                if (this.Value != localTime.ToString("HH:mm"))
                {
                    DateTime dateValue = new DateTime();
                    TimeSpan timeValue = new TimeSpan();
                    if (DateTime.TryParse(this.Value, out dateValue))
                    {
                        // The hour and minute are taken after ToLocalTime, so the result follows
                        // the device's time zone.
                        dateValue = dateValue.ToLocalTime();
                        this.Time = new TimeSpan(dateValue.Hour, dateValue.Minute, 0);
                    }
                    else
                    {
                        // Reached only when parsing as a DateTime fails.
                        if (TimeSpan.TryParse(this.Value, out timeValue))
                        {
                            this.Time = timeValue;
                        }
                        else
                        {
                            if (double.TryParse(this.Value, out double doubleValue))
                            {
                                try
                                {
                                    // The number is read as seconds since 1970-01-01 UTC and shown
                                    // in local time; 3600 is 01:00 UTC.
                                    double d = Double.Parse(this.Value);
                                    DateTime convertDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                    var ansDate = convertDateTime.AddSeconds(d).ToLocalTime();
                                    this.Time = new TimeSpan(ansDate.Hour, ansDate.Minute, 0);
                                }
                                catch (Exception ex)
                                {
                                    System.Console.WriteLine(ex.Message?? "");
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            // Runs whether or not any parse above succeeded.
            base.DisplayValue();
        }
        public override void ValidateMinMaxValues()
        {
            if (this.IsValid)
            {
                // An empty Value or an already invalid field is left alone, and a time within
                // range does not set IsValid back to true.
                if (!string.IsNullOrEmpty(this.Value))
                {
                    // The time in fractional hours, so 13:30 gives 13.5. MaxValue and MinValue are
                    // read back as doubles, and a limit that fails to parse becomes 0.
                    double value = this.Time.Hours + (this.Time.Minutes / 60.0);
                    double maxValue = 24;
                    double minValue = 0;
                    string max = this.MaxValue.ToString();
                    string min = this.MinValue.ToString();
                    double.TryParse(max, out maxValue);
                    double.TryParse(min, out minValue);
                    if (value > maxValue)
                    {
                        this.IsValid = false;
                    }
                    else if (value < minValue)
                    {
                        this.IsValid = false;
                    }
                }
            }
        }

        private async void PickTime(object obj)
        {
            if (!this.IsReadOnly)
            {
                // After the short delay, focuses TimePicker, which the view has to set beforehand.
                await Helpers.Processor.Delay(100);
                ((VisualElement)this.TimePicker).Focus();
            }
        }
    }

}
