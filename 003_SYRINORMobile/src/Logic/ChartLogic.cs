/*
 * Turns query rows, either cached or freshly queried, into Microcharts entries.
 * GetChartDataByIdAsync returns the row dictionaries for a cached query id. It either re-runs that
 * entry's QueryRequest through QueryService or reads the stored QueryData. GenerateChartEntries
 * then reads a float from one column of each row and optional labels from a second column, and
 * colours entries from a fixed palette in rotation.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using Microcharts;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Logic
{
    public class ChartLogic : LogicBase
    {
        public ChartLogic()
        {

        }

        /// <summary>
        /// Returns rows for the cached query with this id: fresh server data when downloadData is
        /// true, otherwise the cached copy.
        /// </summary>
        public async Task<List<Dictionary<string, object>>> GetChartDataByIdAsync(int id, bool downloadData)
        {
            if (downloadData)
            {
                // This branch indexes QueryResults without a ContainsKey check, so the id must
                // already be present in the cache.
                var queryResult = await QueryService.GetQueryResultAsync(new QueryResult(CacheService.CacheTransactions.QueryResults[id].QueryRequest));
                if (queryResult.IsSuccess)
                {
                    return queryResult.Value.QueryData;
                }
            }
            else
            {
                if (CacheService.CacheTransactions.QueryResults.ContainsKey(id))
                {
                    return CacheService.CacheTransactions.QueryResults[id].QueryData;
                }
            }

            // Reached when the query fails or the id is not cached, so callers get an empty list
            // rather than null.
            return new List<Dictionary<string, object>>();
        }

        /// <summary>
        /// Builds one Entry per row whose verticalKey value parses to a float. ValueLabel comes
        /// from that value when showLabel1 is set. Label comes from horizontalKey when showLabel2
        /// is set.
        /// </summary>
        public IEnumerable<Entry> GenerateChartEntries(List<Dictionary<string, object>> keyValuePair, bool showLabel1, bool showLabel2 = false, string verticalKey = "Series1", string horizontalKey = "Series2")
        {
            var json = JsonConvert.SerializeObject(keyValuePair);
            List<Entry> entries = new List<Entry>();
            try
            {
                var colorIndex = 0;
                // Five palette slots, but the rotation below never lands on index 3.
                var colors = new SKColor[] { Colors.BaseColorSK, Colors.PrimaryColorSK, Colors.SecondaryColorSK, Colors.DisabledColorSK, Colors.SideBarColorSK };

                foreach (var item in keyValuePair)
                {
                    // Rows missing the value column, or holding null or NaN, produce no entry, yet
                    // still advance the colour index below.
                    if (item.ContainsKey(verticalKey) && item[verticalKey] != null)
                    {
                        var val = ValueHelper.ToFloat(item[verticalKey].ToString());
                        if (!float.IsNaN(val))
                        {
                            var entry = new Entry(val)
                            {
                                Color = colors[colorIndex],
                                Label = string.Empty,
                                ValueLabel = string.Empty
                            };

                            try
                            {
                                // Labels default to empty strings, so an entry stays valid when a
                                // label cannot be built.
                                if (showLabel1)
                                {
                                    if (item.ContainsKey(verticalKey) && item[verticalKey] != null)
                                    {
                                        entry.ValueLabel = item[verticalKey].ToString();
                                    }
                                }

                                if (showLabel2)
                                {
                                    if (item.ContainsKey(horizontalKey))
                                    {
                                        var sValue = item[horizontalKey].ToString();
                                        // Strings containing both '-' and '/' go to
                                        // ValueHelper.FormatDateStringForLable. Strings with only
                                        // '/' are parsed as dates by DateTime.Parse in the current
                                        // culture.
                                        if (sValue.Contains("-") && sValue.ToString().Contains("/"))
                                        {
                                            try
                                            {
                                                entry.Label = ValueHelper.FormatDateStringForLable(sValue);
                                            }
                                            catch (Exception e1)
                                            {
                                                Console.WriteLine(e1.Message);
                                            }
                                        }
                                        else if (sValue.ToString().Contains("/"))
                                        {
                                            try
                                            {
                                                var datetime = DateTime.Parse(item[horizontalKey].ToString());
                                                // Label is the day number followed by the
                                                // abbreviated month name from the current culture.
                                                entry.Label = string.Format("{0} {1}", datetime.Day, datetime.ToString("MMM"));
                                            }
                                            catch (Exception e2)
                                            {
                                                Console.WriteLine(e2.Message);
                                            }
                                        }
                                        else
                                        {
                                            // Longer text is cut to six characters plus an
                                            // ellipsis, e.g. "Warehouse North" (15 chars) becomes
                                            // "Wareho...".
                                            if (sValue.ToString().Length > 9)
                                            {
                                                entry.Label = item[horizontalKey].ToString().Substring(0, 6) + "...";
                                            }
                                            else
                                            {
                                                entry.Label = item[horizontalKey].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A null horizontalKey value throws on ToString and lands here.
                                // The entry is still added with an empty label.
                                Console.WriteLine("ChartLogic.GenerateChartEntries()" + "\r\n:" + ex.Message);
                                entry.Label = string.Empty;
                            }

                            entries.Add(entry);
                        }
                    }

                    // Colour index sequence is 0, 1, 2, 4, 0, …; five rows use palette slots 0, 1,
                    // 2, 4, 0.
                    colorIndex += 1;
                    if (colorIndex == 3)
                    {
                        colorIndex += 1;
                    }
                    if (colorIndex == 5)
                    {
                        colorIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure outside a single row stops the loop, and the entries built so far
                // are returned.
                Console.WriteLine("ChartLogic.GenerateChartEntries()" + ex.Message);
            }
            return entries;
        }
    }
}
