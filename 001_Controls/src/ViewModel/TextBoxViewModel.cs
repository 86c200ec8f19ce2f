/*
 * Backs a single-line text field. For the Double and Int data types, StringValue is parsed and
 * formatted through a ThousandSeperator; for other types it is passed through as typed.
 * DisplayValue pushes Value into StringValue when they differ. SetRequiredState sets IsValid from
 * the required flag, a lone minus sign and MinValue/MaxValue. ShowWhenSearching keeps
 * HideWhenSearching as its opposite. Errors in the setter and in DisplayValue are written to the
 * console and not thrown.
 */
using System;
using Xamarin.Forms;

using Controls.ViewModel.Common;
using Controls.Helpers;

namespace Controls.ViewModel
{
    public class TextBoxViewModel : ControlBaseViewModel
    {

        public TextBoxViewModel()
        {
            // The limits start at the widest decimal range, so only bounds set later reject a
            // value.
            MinValue = decimal.MinValue;
            MaxValue = decimal.MaxValue;
            this.ThousandSeperator = new ThousandSeperator(string.Empty);
            // Starts hidden while searching, which also sets HideWhenSearching to true.
            this.ShowWhenSearching = false;
        }

        public string StringValue

        {
            get
            {
                return this.stringValue;
            }
            set
            {
                try
                {
                    if (value != stringValue)
                    {

                        if (value == ".,")
                        {
                            value = "-";
                        }
                        // Only Double and Int go through the ThousandSeperator; every other type,
                        // Price included, stores the text unchanged in both StringValue and Value.
                        if (this.DataType == (int)SpinType.Double ||
                        this.DataType == (int)SpinType.Int)
                        {
                            this.ThousandSeperator.Seperate(value, this.DataType);
                            // Invalid numeric text leaves stringValue and Value as they were, but
                            // the change is still raised, so the view reads back the old text.
                            if (this.ThousandSeperator.IsValid)
                            {
                                if (this.IsEditing)
                                {
                                    // While editing, the typed text is kept, with both ',' and '.'
                                    // turned into the configured decimal separator.
                                    this.stringValue = value.Replace(",", StaticValues.DecimalSeperator).Replace(".", StaticValues.DecimalSeperator);
                                }
                                else
                                {
                                    this.stringValue = this.ThousandSeperator.DisplayValue;
                                }

                                // Value receives the separator's ActualValue, not the text that is
                                // shown.
                                this.Value = this.ThousandSeperator.ActualValue;
                            }
                        }
                        else
                        {
                            this.stringValue = value;
                            this.Value = value;
                        }
                        Changed("StringValue");
                    }
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message ?? "");
                }
            }
        }
        public bool ShowSearch
        {
            get
            {
                return this.showSearch;
            }
            set
            {
                this.showSearch = value;
                Changed("ShowSearch");
            }
        }
        public bool ShowWhenSearching
        {
            get
            {
                return this.showWhenSearching;
            }
            set
            {
                this.showWhenSearching = value;
                Changed("ShowWhenSearching");
                // The two flags stay opposite only through this setter; setting HideWhenSearching
                // directly leaves ShowWhenSearching as it was.
                this.HideWhenSearching = !value;
            }
        }
        public bool HideWhenSearching
        {
            get
            {
                return this.hideWhenSearching;
            }
            set
            {
                this.hideWhenSearching = value;
                Changed("HideWhenSearching");
            }
        }
        public bool IsEditing { get; set; }
        public ThousandSeperator ThousandSeperator { get; set; }

        private string stringValue { get; set; }
        private bool showSearch { get; set; }
        private bool showWhenSearching { get; set; }
        private bool hideWhenSearching { get; set; }

        public override void DisplayValue()
        {
            try
            {
                // For Double, Int and Price, Value is compared with the ThousandSeperator's
                // ActualValue; other types compare it with the shown text. In both cases a
                // difference goes through the StringValue setter.
                if (this.DataType == (int)SpinType.Double ||
                    this.DataType == (int)SpinType.Int ||
                    this.DataType == (int)SpinType.Price)
                {
                    if (this.Value != this.ThousandSeperator.ActualValue)
                    {
                        this.StringValue = this.Value;
                    }
                }
                else
                {
                    if (this.Value != this.StringValue)
                    {
                        this.StringValue = this.Value;
                    }
                }

            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message ?? "");
            }
            base.DisplayValue();
        }
        public override void SetRequiredState()
        {
            // Read-only fields keep their current IsValid.
            if (!this.IsReadOnly)
            {
                    if (this.IsRequired)
                    {
                        if (string.IsNullOrEmpty(this.StringValue))
                        {
                            this.IsValid = false;
                        }
                        else if (this.DataType == (int)SpinType.Double ||
                            this.DataType == (int)SpinType.Int)
                        {
                            // A lone "-" counts as no entry only for the numeric types; for other
                            // types it is accepted.
                            if (this.StringValue == "-")
                            {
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
                    }
                    else
                    {
                        this.IsValid = true;
                    }


                    if (this.DataType == (int)SpinType.Double ||
                    this.DataType == (int)SpinType.Int)
                    {
                        // Numeric types check the parsed number; every other type uses the base
                        // range check.
                        this.CheckMinMaxValue(this.ThousandSeperator.DoubleValue);
                    }
                    else
                    {
                        base.ValidateMinMaxValues();
                    }
            }
        }
        void CheckMinMaxValue(double value)
        {
            // Can only turn a valid result invalid; for example, with MaxValue 10 a typed 12.5
            // sets IsValid to false.
            if (this.IsValid)
            {
                if (value > (double)this.MaxValue)
                {
                    this.IsValid = false;
                }
                else if (value < (double)this.MinValue)
                {
                    this.IsValid = false;
                }
                else
                {
                    this.IsValid = true;
                }
            }
        }
    }
}
