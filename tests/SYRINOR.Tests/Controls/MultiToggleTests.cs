/*
 * Checks the multi-toggle view model from outside. Each case builds a fresh toggle from option
 * descriptions, then either presses options through their commands or sets Value directly. It
 * reads back Value, StringValue, the options' colours, IsValid and the layout sizes. A selected
 * option shows its SelectColor and the others show white.
 */
using System.Collections.Generic;
using System.Linq;
using Controls.Models;
using Controls.ViewModel;
using Xamarin.Forms;
using Xunit;

namespace SYRINOR.Tests.Controls
{
    public class MultiToggleTests : ControlsTestBase
    {
        /// <summary>
        /// Every option gets Blue as SelectColor, so a selected option reads Blue.
        /// GenerateListViewItems must run after OriginalItems is set, because it fills ItemSource,
        /// which each tap and colour check indexes.
        /// </summary>
        static MultiToggleViewModel Toggle(params string[] descriptions)
        {
            var toggle = new MultiToggleViewModel
            {
                OriginalItems = descriptions.Select(d => new MultiToggleOption { Description = d, SelectColor = Color.Blue }).ToList()
            };
            toggle.GenerateListViewItems();
            return toggle;
        }

        /// <summary>
        /// Runs the option's SelectedCommand with its own CommandParameter, the same call a tap on
        /// the screen makes.
        /// </summary>
        static void Tap(MultiToggleViewOption option) => option.SelectedCommand.Execute(option.CommandParameter);

        [Fact]
        public void ChoosingAnOptionWritesItsDescriptionAndHighlightsOnlyIt()
        {
            var toggle = Toggle("Low", "High");
            Tap(toggle.ItemSource[0]);
            Tap(toggle.ItemSource[1]);

            Assert.Equal("High", toggle.Value);
            Assert.Equal("High", toggle.StringValue);
            Assert.Equal(Color.Blue, toggle.ItemSource[1].DisplayColor);
            Assert.Equal(Color.White, toggle.ItemSource[0].DisplayColor);
            Assert.Null(toggle.SelectedItem);
        }

        [Fact]
        public void AValueSelectsByDescriptionOrByOneBasedPosition()
        {
            var toggle = Toggle("Low", "Medium", "High");
            // A number is read as a one-based position: "3" picks the third option, and Value then
            // holds its description, "High".
            toggle.Value = "3";
            Assert.Equal("High", toggle.Value);
            toggle.Value = "Medium";
            Assert.Equal(Color.Blue, toggle.ItemSource[1].DisplayColor);
            Assert.Equal(Color.White, toggle.ItemSource[2].DisplayColor);
        }

        [Fact]
        public void AValueThatSelectsNoOptionSelectsNoneAndIsCheckedAgainstRequired()
        {
            var toggle = Toggle("Low", "High");
            toggle.IsRequired = true;
            Tap(toggle.ItemSource[0]);
            Assert.True(toggle.IsValid);
            string changed = null;
            toggle.ValueChanged += value => changed = value;

            // An empty value selects nothing. ValueChanged still reports it, and because
            // IsRequired is set the toggle turns invalid.
            toggle.Value = "";
            Assert.Equal("", changed);
            Assert.False(toggle.IsValid);
            // "7" lies past the last of two options and "-1" before the first, so neither selects
            // one. ValueChanged passes "-1" on unchanged.
            toggle.Value = "7";
            toggle.Value = "-1";
            Assert.Equal("-1", changed);

            // A Value set before generation, on a toggle with no options, leaves ItemSource empty.
            var stored = new MultiToggleViewModel { OriginalItems = new List<MultiToggleOption>(), Value = "3" };
            stored.GenerateListViewItems();
            Assert.Empty(stored.ItemSource);
        }

        [Fact]
        public void AReadOnlyToggleIgnoresChoices()
        {
            var toggle = Toggle("Low", "High");
            toggle.IsReadOnly = true;
            Tap(toggle.ItemSource[0]);
            // On a read-only toggle a tap sets no value, and the option's border takes
            // DisabledColor.
            Assert.Null(toggle.Value);
            Assert.Equal(toggle.DisabledColor, toggle.ItemSource[0].BorderColor);
        }

        [Fact]
        public void ColumnsAndHeightFollowTheOptionCount()
        {
            // One and two options give one and two columns, while four options give three, hence
            // the two rows counted below.
            Assert.Equal(1, Toggle("A").ColumnSpan);
            Assert.Equal(2, Toggle("A", "B").ColumnSpan);
            var toggle = Toggle("A", "B", "C", "D");
            Assert.Equal(3, toggle.ColumnSpan);
            // Two rows of 60-high items: 80 + 67, and 60 more for the heading.
            Assert.Equal(147, toggle.CollectionHeight.Value);
            Assert.Equal(207, toggle.GridLength.Value);
        }
    }
}
