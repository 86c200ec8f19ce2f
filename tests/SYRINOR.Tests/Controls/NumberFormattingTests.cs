/*
 * Exercises ThousandSeperator, which turns typed text into three values: a grouped DisplayValue
 * for the screen, an ungrouped ActualValue with a dot as its decimal mark, and a DoubleValue. The
 * data type passed to Seperate as an int decides rounding: Decimal keeps StaticValues.DecimalCount
 * places and Integer rounds to a whole number. That count and the current culture are shared state
 * that some cases below change.
 */
using System.Globalization;
using Controls.Enums;
using Controls.Helpers;
using Xunit;

namespace SYRINOR.Tests.Controls
{
    public class NumberFormattingTests : ControlsTestBase
    {
        /// <summary>
        /// Starts from empty text and parses one input as the given type.
        /// </summary>
        static ThousandSeperator Parse(string text, DataType type)
        {
            var number = new ThousandSeperator(string.Empty);
            number.Seperate(text, (int)type);
            return number;
        }

        [Fact]
        public void GroupsThousandsButNotAfterTheMinusSign()
        {
            Assert.Equal("1,234,567", Parse("1234567", DataType.Integer).DisplayValue);
            Assert.Equal("-1,234", Parse("-1234", DataType.Integer).DisplayValue);
            // The minus is not counted among the digits, so "-123" gets no separator before its
            // three digits.
            Assert.Equal("-123", Parse("-123", DataType.Integer).DisplayValue);
        }

        [Fact]
        public void DecimalsAreRoundedAndPaddedToTheDecimalCountOnlyForDecimal()
        {
            // With two places, 1234.567 rounds to 1234.57, and only DisplayValue carries the
            // comma.
            var price = Parse("1234.567", DataType.Decimal);
            Assert.Equal("1,234.57", price.DisplayValue);
            Assert.Equal("1234.57", price.ActualValue);
            Assert.Equal("5.10", Parse("5.1", DataType.Decimal).DisplayValue);

            // DecimalCount is static, so with 3 the same 5.1 pads to 5.100.
            StaticValues.DecimalCount = 3;
            Assert.Equal("5.100", Parse("5.1", DataType.Decimal).DisplayValue);

            // Integer rounds 12.6 up to 13 rather than cutting it to 12.
            var whole = Parse("12.6", DataType.Integer);
            Assert.Equal("13", whole.ActualValue);
            Assert.Equal(13d, whole.DoubleValue);
        }

        [Fact]
        public void ParsingDropsGroupingAndReadsATrailingSeparatorAsTheDecimalMark()
        {
            Assert.Equal("1234.5", Parse("1,234.5", DataType.Decimal).ActualValue);
            // A trailing separator is read as the decimal mark: "12," becomes 12 and pads to
            // 12.00.
            Assert.Equal("12.00", Parse("12,", DataType.Decimal).DisplayValue);
        }

        [Fact]
        public void OnADeviceThatWritesADecimalCommaNumbersKeepTheirValue()
        {
            // A copy of the invariant culture with comma and dot swapped stands for such a device.
            // The finally block sets the invariant culture back for later cases.
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ",";
            culture.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = culture;
            try
            {
                // Input and ActualValue keep the dot whatever the culture, so 1234.5 is not read
                // as 12345.
                Assert.Equal("1234.5", Parse("1234.5", DataType.Decimal).ActualValue);
                Assert.Equal("2", new ThousandSeperator(2.4).ActualValue);
                // Coordinates arrive as a quoted "latitude longitude" pair and are parsed with
                // dots as well.
                var pin = SYRINOR.Mobile.Helpers.ValueHelper.GetCoordinatesFromDefaultValue("\"-26.2041 28.0473\"").Result;
                Assert.Equal((-26.2041, 28.0473), (pin.Position.Latitude, pin.Position.Longitude));
            }
            finally
            {
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            }
        }

        [Fact]
        public void PartialInputIsKeptWhileTyping()
        {
            // A lone zero shows as empty, a lone point as "0.", and a lone minus stays on screen
            // while its value is 0.
            Assert.Equal(string.Empty, Parse("0", DataType.Integer).DisplayValue);
            Assert.Equal("0.", Parse(".", DataType.Decimal).DisplayValue);
            var minus = Parse("-", DataType.Decimal);
            Assert.Equal("-", minus.DisplayValue);
            Assert.Equal("0", minus.ActualValue);
        }

        [Fact]
        public void OtherCharactersAreRejectedAndLeaveTheLastNumber()
        {
            var number = Parse("42", DataType.Integer);
            // The rejected input makes IsValid false but keeps the last accepted ActualValue.
            number.Seperate("4x", (int)DataType.Integer);
            Assert.False(number.IsValid);
            Assert.Equal("42", number.ActualValue);
        }
    }
}
