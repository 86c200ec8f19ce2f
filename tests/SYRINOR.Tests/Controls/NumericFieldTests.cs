/*
 * Checks how text boxes and spin edits turn typed text into a stored Value and back: grouping and
 * two-decimal rounding for display, raw digits for Value, and validity against minimum, maximum
 * and required. Most tests work on the view models directly. The Entry tests drive the full
 * TextBox view by focusing its inner Entry, typing and leaving, as a user would. The expected
 * strings such as "1,234" rest on the invariant culture that ControlsTestBase sets.
 */
using System.Collections.Generic;
using System.Linq;
using Controls.Enums;
using Controls.ViewModel;
using Controls.Views;
using Xamarin.Forms;
using Xunit;

namespace SYRINOR.Tests.Controls
{
    public class NumericFieldTests : ControlsTestBase
    {
        [Fact]
        public void TextBoxFormatsIntAndDoubleButKeepsOtherTypesAsTyped()
        {
            // An Int box shows the number with grouping, "1,234", while Value keeps the bare
            // digits "1234".
            var integer = new TextBoxViewModel { DataType = (int)SpinType.Int, StringValue = "1234" };
            Assert.Equal("1,234", integer.StringValue);
            Assert.Equal("1234", integer.Value);

            // A Double box rounds to two decimals: 1234.567 is shown as "1,234.57" and stored as
            // "1234.57".
            var number = new TextBoxViewModel { DataType = (int)SpinType.Double, StringValue = "1234.567" };
            Assert.Equal("1,234.57", number.StringValue);
            Assert.Equal("1234.57", number.Value);

            // Any other data type is stored exactly as typed, so "12a" passes through unchanged.
            var text = new TextBoxViewModel { DataType = (int)DataType.Text, StringValue = "12a" };
            Assert.Equal("12a", text.Value);
        }

        [Fact]
        public void TextBoxKeepsTheTypedNumberWhileEditingAndRejectsLetters()
        {
            // The initializer runs in order, so IsEditing is already true when StringValue is set,
            // and the typed "1234.5" stays ungrouped and unrounded.
            var box = new TextBoxViewModel { DataType = (int)SpinType.Double, IsEditing = true, StringValue = "1234.5" };
            Assert.Equal("1234.5", box.StringValue);
            Assert.Equal("1234.5", box.Value);

            // Text that no longer parses is refused, so both StringValue and Value keep the last
            // good number.
            box.StringValue = "1234.5x";
            Assert.Equal("1234.5", box.StringValue);
            Assert.Equal("1234.5", box.Value);
        }

        /// <summary>
        /// IsFocused is a read-only bindable property, so focus is set through its key with
        /// SetValueFromRenderer, as a platform renderer would. Leaving focus is what makes the box
        /// reformat.
        /// </summary>
        static void FocusAndLeave(TextBox box, string text)
        {
            var entry = Tree(box).OfType<Entry>().Single();
            entry.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            entry.Text = text;
            entry.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        /// <summary>
        /// Walks the element and all its logical descendants depth first, which lets the tests find
        /// the Entry inside a TextBox.
        /// </summary>
        static IEnumerable<Element> Tree(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Tree));

        [Fact]
        public void TextBoxEntryShowsGroupingOnlyOutsideEditingAndKeepsLongNumbersExact()
        {
            var integer = new TextBox { DataType = (int)SpinType.Int };
            FocusAndLeave(integer, "1234567");
            Assert.Equal("1234567", integer.Value);
            // Once focus has left, the Entry shows "1,234,567" while Value keeps "1234567".
            Assert.Equal("1,234,567", Tree(integer).OfType<Entry>().Single().Text);

            // 12345678901234567 is above 2^53 (9007199254740992), so a double could not hold it
            // exactly. The check that all 17 digits survive shows that a Long value is not passed
            // through a double.
            var id = new TextBox { DataType = (int)DataType.Long };
            FocusAndLeave(id, "12345678901234567");
            Assert.Equal("12345678901234567", id.Value);
        }

        [Fact]
        public void TextBoxChecksNumbersByValueAndTextByLength()
        {
            // For numbers, MaxValue caps the value. An empty required box is invalid, 150 exceeds
            // 100, 99 passes, and a lone "-" is not a number.
            var integer = new TextBoxViewModel { DataType = (int)SpinType.Int, MaxValue = 100, IsRequired = true };
            Assert.False(integer.IsValid);
            integer.Value = "150";
            Assert.False(integer.IsValid);
            integer.Value = "99";
            Assert.True(integer.IsValid);
            integer.StringValue = "-";
            Assert.False(integer.IsValid);

            // For text, MaxValue caps the length instead: "150" has 3 characters and passes, while
            // "abcd" has 4 and fails.
            var text = new TextBoxViewModel { DataType = (int)DataType.Text, MaxValue = 3 };
            text.Value = "150";
            Assert.True(text.IsValid);
            text.Value = "abcd";
            Assert.False(text.IsValid);
        }

        [Fact]
        public void SpinEditStepsByOneOrByTheSmallestDecimal()
        {
            // An Int value steps by 1: 5 to 6, then back down to 4.
            var integer = new SpinEditViewModel { DataType = (int)SpinType.Int, Value = "5" };
            integer.ChangeValueCommand.Execute("add");
            Assert.Equal("6", integer.Value);
            integer.ChangeValueCommand.Execute("subtract");
            integer.ChangeValueCommand.Execute("subtract");
            Assert.Equal("4", integer.Value);

            // A Double is shown with two decimals, "5.00", and steps by 0.01, so "add" gives 5.01.
            var number = new SpinEditViewModel { DataType = (int)SpinType.Double, Value = "5" };
            Assert.Equal("5.00", number.StringValue);
            number.ChangeValueCommand.Execute("add");
            Assert.Equal("5.01", number.Value);

            // Commands are ignored while the field is read-only.
            number.IsReadOnly = true;
            number.ChangeValueCommand.Execute("add");
            Assert.Equal("5.01", number.Value);
        }

        [Fact]
        public void SpinEditRequiresANumberWithinItsRange()
        {
            // The value must lie in the range 1 to 10. A lone "-" and 11 are invalid, one
            // "subtract" brings 11 down to 10, and "abc" is refused, so Value stays "10".
            var spin = new SpinEditViewModel { DataType = (int)SpinType.Int, MinValue = 1, MaxValue = 10, IsRequired = true };
            spin.StringValue = "-";
            Assert.False(spin.IsValid);
            spin.Value = "11";
            Assert.False(spin.IsValid);
            spin.ChangeValueCommand.Execute("subtract");
            Assert.True(spin.IsValid);
            spin.StringValue = "abc";
            Assert.Equal("10", spin.Value);
        }
    }
}
