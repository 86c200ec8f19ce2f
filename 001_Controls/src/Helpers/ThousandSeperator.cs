/*
 * Parses numeric text typed by a user into a decimal, a double and a plain string, and builds a
 * grouped display string using the separators and decimal count held in StaticValues. Seperate is
 * the entry point: it checks the characters and handles partial inputs such as a lone separator or
 * minus sign. It then strips grouping separators and hands off to ParseFromString, which
 * normalizes comma and dot, calls ParseToDecimal and then SeperateThousand. Setting DeciValue
 * fills DoubleValue and ActualValue, and SeperateThousand reads ActualValue, so parsing must run
 * before formatting. Results live in the instance's public properties, which a call to Seperate
 * overwrites when its input passes the character check.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Controls.Enums;

namespace Controls.Helpers
{
    public class ThousandSeperator
    {

        /// <summary>
        /// Both constructors format as DataType.Text, so values are rounded to whole numbers. For
        /// example, new ThousandSeperator(1234.5) gives DisplayValue "1,234" with the default
        /// separators, because decimal.Round sends the midpoint to the even neighbour.
        /// </summary>
        public ThousandSeperator(double value)
        {
            Seperate(value, (int)DataType.Text);
        }
        public ThousandSeperator(string inputString)
        {
            Seperate(inputString, (int)DataType.Text);
        }

        public void Seperate(string inputString, int dataTypeId)
        {
            // DataTypeId is stored even when the input then fails the character check.
            DataTypeId = dataTypeId;
            // Accepts only digits, minus, comma and dot, in any order and count, and an empty
            // string also matches. When the check fails, IsValid is false and every other property
            // keeps its earlier value.
            IsValid = Regex.IsMatch(inputString, "^[-0-9,\\.]*$");
            if (IsValid)
            {
                if ((string.IsNullOrEmpty(inputString)) || (inputString == "0"))
                {
                    ActualValue = string.Empty;
                    // Assigning DeciValue runs its setter, which rewrites ActualValue to "0", so
                    // ActualValue ends as "0" here while DisplayValue stays empty.
                    DeciValue = decimal.Zero;
                    DoubleValue = Convert.ToDouble(0);
                    DisplayValue = string.Empty;
                }
                else
                {
                    // A lone decimal separator is displayed with a leading zero, e.g. "0.", while
                    // the value stays zero.
                    if (inputString == StaticValues.DecimalSeperator)
                    {
                        ActualValue = "0";
                        DeciValue = decimal.Zero;
                        DoubleValue = Convert.ToDouble(0);
                        DisplayValue = "0" + StaticValues.DecimalSeperator;
                    }
                    else
                    {
                        // A lone minus sign stays in DisplayValue while the value is zero.
                        if (inputString == "-")
                        {
                            ActualValue = "0";
                            DeciValue = decimal.Zero;
                            DoubleValue = Convert.ToDouble(0);
                            DisplayValue = inputString;
                        }
                        else
                        {
                            // inputString is non-empty here because empty input was handled above.
                            // A trailing grouping or decimal separator becomes the decimal
                            // separator, so with the defaults "12," turns into "12." before
                            // grouping separators are removed.
                            var lastChar = inputString.Substring(inputString.Length - 1);
                            if ((lastChar == StaticValues.ThousandSeperator) || (lastChar == StaticValues.DecimalSeperator))
                            {
                                inputString = inputString.Substring(0, inputString.Length - 1) + StaticValues.DecimalSeperator;
                            }

                            // Remove the grouping separator before parsing
                            inputString = inputString.Replace(StaticValues.ThousandSeperator, string.Empty);
                            ParseFromString(inputString);
                        }
                    }
                }
            }
        }

        public void Seperate(double value, int dataTypeId)
        {
            // Formats the double culture-independently, then uses the configured decimal separator.
            Seperate(value.ToString(CultureInfo.InvariantCulture).Replace(".", StaticValues.DecimalSeperator), dataTypeId);
        }

        /// <summary>
        /// Keeps only digits, commas and dots and drops everything else, including a minus sign:
        /// "a-1,2.3b" gives "1,2.3".
        /// </summary>
        public string ValidString(string inputString)
        {
            var inputStringChar = inputString.ToCharArray();

            var validString = new List<char>();

            foreach (var x in inputStringChar)
            {
                if (char.IsDigit(x))
                {
                    validString.Add(x);
                }
                else
                {
                    if (x == ',' || x == '.')
                    {
                        validString.Add(x);
                    }
                }
            }

            return string.Join(string.Empty, validString);
        }

        private void ParseFromString(string inputString)
        {
            try
            {
                // Any comma or dot still left after grouping removal becomes the configured
                // decimal separator. With grouping "." and decimal ",", the input "1.234,5"
                // arrives here as "1234,5" and stays that way.
                var inputString1 = inputString.Replace(",", StaticValues.DecimalSeperator);

                var inputString2 = inputString1.Replace(".", StaticValues.DecimalSeperator);

                ParseToDecimal(inputString2);

                // Formatting reads ActualValue, which the DeciValue setter filled during
                // ParseToDecimal, so this call has to come after it.
                DisplayValue = SeperateThousand();
            }
            catch (Exception e)
            {
                // On failure the message goes to the console and DisplayValue keeps its earlier
                // value.
                Console.WriteLine(e.Message);
            }
        }

        private void ParseToDecimal(string value)
        {
            try
            {
                // Only DataType.Decimal keeps fractional digits; every other type, including the
                // Text type the constructors use, rounds to a whole number.
                int decimalDecimalCount = StaticValues.DecimalCount;
                if (DataTypeId != (int)DataType.Decimal)
                {
                    decimalDecimalCount = 0;
                }
                // The first attempt swaps the configured separator for a dot and parses with
                // invariant culture. decimal.Round rounds halves to even by default, so 2.345 at
                // two decimals becomes 2.34.
                if (decimal.TryParse(value.Replace(StaticValues.DecimalSeperator, "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal deciValue))
                {
                    DeciValue = decimal.Round(deciValue, decimalDecimalCount);
                }
                else
                {
                    // The fallback swaps dot and comma, then parses with the current culture.
                    if (value.Contains("."))
                    {
                        value = value.Replace(".", ",");
                    }
                    else if (value.Contains(","))
                    {
                        value = value.Replace(",", ".");
                    }

                    if (decimal.TryParse(value, out deciValue))
                    {
                        DeciValue = decimal.Round(deciValue, decimalDecimalCount);
                    }
                }
                // deciValue here is the out variable from the parses, not the field; if both
                // parses fail it is zero, so DeciValue ends as zero.
                DeciValue = decimal.Round(deciValue, decimalDecimalCount);
            }
            catch (Exception e)
            {
                // decimal.Round throws when the decimal count is outside 0 to 28; the error is
                // logged and DeciValue keeps its earlier value.
                Console.WriteLine(e.Message);
            }
        }
    
        private string SeperateThousand()
        {
            // ActualValue holds the rounded number with the configured decimal separator and no
            // grouping.
            var output = ActualValue.ToString();

            var noOfDecimals = string.Empty;
            var wholeNumber = string.Empty;

            var output1 = output.Split(StaticValues.DecimalSeperator.ToCharArray()[0]);

            wholeNumber = output1[0];
            if (output1.Length > 1)
            {
                noOfDecimals = output1[1];
            }

            var wholeArray = wholeNumber.ToCharArray();

            var newWholeArray = new List<char>();

            var seperatorCounter = 0;
            // Walks the whole digits from right to left and adds a grouping separator after every
            // third digit, unless it would lead the number or follow only a minus sign. "-123456"
            // becomes "-123,456", and "-123" stays as it is.
            for (var a = wholeArray.Length - 1; a > -1; a--)
            {
                newWholeArray.Add(wholeArray[a]);
                seperatorCounter++;

                if ((seperatorCounter == 3) && (a != 0) && !((a == 1) && (wholeArray[0] == '-')))
                {
                    newWholeArray.Add(StaticValues.ThousandSeperator.ToCharArray()[0]);

                    seperatorCounter = 0;
                }
            }

            newWholeArray.Reverse();

            wholeNumber = new string(newWholeArray.ToArray());
            
            // The Decimal type pads or cuts the fraction to DecimalCount. With two decimals,
            // "1234.5" gives "1,234.50" and "1234" gives "1,234.00"; other types drop any
            // fraction.
            if (DataTypeId == (int)DataType.Decimal)
            {
                //-- PUT DECIMALS IF THERE IS LESS THAN THE DESIRED
                if (output.Contains(StaticValues.DecimalSeperator))
                {
                    if (noOfDecimals.Length > StaticValues.DecimalCount)
                    {
                        wholeNumber = wholeNumber + StaticValues.DecimalSeperator + noOfDecimals.Substring(0, StaticValues.DecimalCount);
                    }
                    else
                    {
                        if (noOfDecimals.Length < StaticValues.DecimalCount)
                        {
                            wholeNumber = wholeNumber + StaticValues.DecimalSeperator + noOfDecimals;
                            for (var a = noOfDecimals.Length; a < StaticValues.DecimalCount; a++)
                            {
                                wholeNumber += "0";
                            }
                        }
                        else
                        {
                            wholeNumber = wholeNumber + StaticValues.DecimalSeperator + noOfDecimals;
                        }
                    }
                }
                else
                {
                    wholeNumber += StaticValues.DecimalSeperator;
                    for (var a = 0; a < StaticValues.DecimalCount; a++)
                    {
                        wholeNumber += "0";
                    }
                }
            }

            return wholeNumber;
        }

        public int DataTypeId { get; set; }

        /// <summary>
        /// The rounded value as text with the configured decimal separator and no grouping, written
        /// only through the DeciValue setter.
        /// </summary>
        public string ActualValue { get; set; }
        /// <summary>
        /// Grouped text for display, or the partial forms "-" or "0." set in Seperate.
        /// </summary>
        public string DisplayValue { get; set; }
        
        public double DoubleValue { get; set; }

        private decimal deciValue;
        /// <summary>
        /// Setting this also sets DoubleValue and ActualValue by converting through text in the
        /// current culture; dots and commas in the double's text become the configured decimal
        /// separator.
        /// </summary>
        private decimal DeciValue
        {
            get => deciValue;
            set
            {
                deciValue = value;
               
                if (double.TryParse(value.ToString(), out var valueDouble))
                {
                    DoubleValue = valueDouble;

                    ActualValue = valueDouble.ToString().Replace(",", StaticValues.DecimalSeperator).Replace(".", StaticValues.DecimalSeperator);
                }
            }
        }

        /// <summary>
        /// Reflects only the character check in Seperate, not whether the number parsed.
        /// </summary>
        public bool IsValid { get; set; }
    }
}
