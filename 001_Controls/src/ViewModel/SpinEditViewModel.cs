/*
 * Backs a numeric field with plus and minus buttons, keeping the shown text, the number and Value
 * in step through a shared ThousandSeperator. Typed text goes through StringValue, which asks the
 * ThousandSeperator to parse it. If the text is valid, the field shows either the raw typing
 * (while editing) or the formatted text, and ActualValue is stored in Value. ChangeValueCommand
 * steps the number by 1, or by the smallest decimal step for the Double type, and reformats it.
 * SetRequiredState and ValidateMinMaxValues then judge the text and the parsed number.
 */
using System;
using System.Globalization;
using Controls.Helpers;
using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    public class SpinEditViewModel : ControlBaseViewModel
    {
        public SpinEditViewModel()
        {
            this.ChangeValueCommand = new Command<string>(ChangeValue);
            // The limits start at the widest decimal range, so only bounds set later reject a
            // value.
            MinValue = decimal.MinValue;
            MaxValue = decimal.MaxValue;
            this.ThousandSeperator = new ThousandSeperator(string.Empty);
        }

        public string StringValue

        {
            get
            {
                return this.stringValue;
            }
            set
            {
                // Setting the same text again does nothing.
                if (value != stringValue)
                {
                    // Text that is exactly ".," becomes "-", which SetRequiredState treats as no
                    // entry.
                    if (value == ".,")
                    {
                        value = "-";
                    }
                    this.ThousandSeperator.Seperate(value, this.DataType);
                    // Rejected text is not stored; only the change is raised, so the view reads
                    // back the previous text.
                    if (this.ThousandSeperator.IsValid)
                    {
                        StringValuePropertyChanghed(value);
                    }
                    else
                    {
                        Changed("StringValue");
                    }
                }
            }
        }

        public ThousandSeperator ThousandSeperator { get; set; }
        public bool IsEditing { get; set; }

        private string stringValue { get; set; }

        public Command<string> ChangeValueCommand { get; }

        public override void DisplayValue()
        {
            // Value is pushed into the text only when it differs from what the ThousandSeperator
            // last produced, so values this class wrote itself are not parsed again.
            if (this.Value != this.ThousandSeperator.ActualValue)
            {
                this.StringValue = this.Value;
            }
            base.DisplayValue();
        }
        public override void SetRequiredState()
        {
            if (!this.IsReadOnly)
            {
                if (this.IsRequired)
                {
                    if (string.IsNullOrEmpty(this.StringValue))
                    {
                        this.IsValid = false;
                    }
                    else if (this.StringValue == "-")
                    {
                        // A lone minus sign counts as no entry.
                        this.IsValid = false;
                    }
                    else
                    {
                        this.IsValid = true;
                    }
                }
                else
                {
                    this.IsValid = true;
                }
                // The range check runs after the required check, and only for editable fields.
                this.ValidateMinMaxValues();
            }
        }
        public override void ValidateMinMaxValues()
        {
            if (this.IsValid)
            {
                // The comparison is on doubles after casting the decimal limits; the default
                // decimal limits cast to about ±7.9e28.
                if (this.ThousandSeperator.DoubleValue > (double)this.MaxValue)
                {
                    this.IsValid = false;
                }
                else if (this.ThousandSeperator.DoubleValue < (double)this.MinValue)
                {
                    this.IsValid = false;
                }
                else
                {
                    this.IsValid = true;
                }
            }
        }

        private void ChangeValue(string str)
        {
            if (!this.IsReadOnly)
            {
                // Builds the step text "0." plus DecimalCount-1 zeros plus a final 1: DecimalCount
                // 2 gives "0.01", and 0 or 1 both give "0.1".
                string val = "0.";
                for (int i = 0; i < StaticValues.DecimalCount; i++)
                {
                    if(i > 0)
                    {
                        val += "0";
                    }
                }
                double decimalIncrement = 0;
                bool isValid = double.TryParse(val + "1", NumberStyles.Float, CultureInfo.InvariantCulture, out decimalIncrement);
                if (!isValid)
                {
                    // If the invariant parse fails, the parse is tried again with a comma as
                    // decimal separator under the current culture.
                    decimalIncrement = double.Parse(val.Replace(".", ",") + "1");
                }
                // Any parameter other than "add" steps down.
                if (str == "add")
                {
                    if (this.DataType == (int)SpinType.Double)
                    {
                        ThousandSeperator.DoubleValue += 1 * decimalIncrement;
                    }
                    else
                    {
                        ThousandSeperator.DoubleValue += 1;
                    }
                }
                else
                {

                    if (this.DataType == (int)SpinType.Double)
                    {
                        ThousandSeperator.DoubleValue -= 1 * decimalIncrement;
                    }
                    else
                    {
                        ThousandSeperator.DoubleValue -= 1;
                    }
                }


                // The stepped number is reformatted. Called without an argument,
                // StringValuePropertyChanghed shows DisplayValue even while editing.
                this.ThousandSeperator.Seperate(this.ThousandSeperator.DoubleValue, this.DataType);
                StringValuePropertyChanghed();
            }
        }

        /// <summary>
        /// Writes the backing field directly, so the StringValue setter's parsing is not repeated,
        /// and then publishes ActualValue as Value.
        /// </summary>
        private void StringValuePropertyChanghed(string value = "")
        {
            if (this.IsEditing && !string.IsNullOrEmpty(value))
            {
				// Both ',' and '.' are replaced by StaticValues.DecimalSeperator, so any comma or
				// dot typed while editing becomes that separator.
				this.stringValue = value.Replace(",", StaticValues.DecimalSeperator).Replace(".", StaticValues.DecimalSeperator);
            }
            else
            {
                this.stringValue = this.ThousandSeperator.DisplayValue;
            }
            Changed("StringValue");
            this.Value = this.ThousandSeperator.ActualValue;
        }

    }
}
