/*
 * Checks how ChartLogic.GenerateChartEntries turns query rows into chart entries. Rows whose
 * "Series" value is missing or not numeric are dropped, and int, long or numeric-string values
 * become float values with matching value labels. Long labels are shortened, date labels are
 * reformatted, and colours are chosen by row position. The call and the colour reads run inside
 * the started app through host.Run.
 */
using System.Collections.Generic;
using System.Linq;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Mobile
{
    [Collection("Host")]
    public class ChartLogicTests
    {
        readonly HostFixture fixture;

        public ChartLogicTests(HostFixture fixture) => this.fixture = fixture;

        /// <summary>
        /// Adds "Series" only when value is not null, so a null value models a row that lacks the
        /// column altogether.
        /// </summary>
        static Dictionary<string, object> Row(object value, string label)
        {
            var row = new Dictionary<string, object> { ["Labels"] = label };
            if (value != null)
                row["Series"] = value;
            return row;
        }

        [Fact]
        public void RowsWithoutANumberAreSkippedButKeepTheirColourAndLabelsAreShortenedOrReadAsDates()
        {
            var host = fixture.StartApp();
            var (entries, colours) = host.Run(() =>
            {
                var rows = new List<Dictionary<string, object>>
                {
                    Row(3, "Northwestern"),
                    Row(null, "no value"),
                    Row("n/a", "not a number"),
                    Row("4.5", "2023/05/01 - 2023/05/09"),
                    Row(7L, "Northwest"),
                    Row(1, "2024/03/07"),
                };
                // The two names tell GenerateChartEntries which key holds the value and which
                // holds the label.
                var made = new ChartLogic().GenerateChartEntries(rows, true, true, "Series", "Labels").ToList();
                return (made, new[] { Colors.BaseColorSK, Colors.PrimaryColorSK, Colors.SideBarColorSK });
            });

            // The rows with null and "n/a" give no entry, so six rows make four values.
            Assert.Equal(new[] { 3f, 4.5f, 7f, 1f }, entries.Select(e => e.Value));
            Assert.Equal(new[] { "3", "4.5", "7", "1" }, entries.Select(e => e.ValueLabel));
            // "Northwestern" (12 characters) keeps its first six characters plus "...", while
            // "Northwest" (9) stays whole. A range within one month becomes "1-9 May", and a
            // single date becomes "7 Mar".
            Assert.Equal(new[] { "Northw...", "1-9 May", "Northwest", "7 Mar" }, entries.Select(e => e.Label));
            // Colours go by row, the disabled colour left out: base, primary, secondary, side bar, base, primary.
            Assert.Equal(new[] { colours[0], colours[2], colours[0], colours[1] }, entries.Select(e => e.Color));
        }
    }
}
