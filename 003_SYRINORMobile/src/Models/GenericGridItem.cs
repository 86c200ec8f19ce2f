/*
 * Turns one JSON row into display strings for a grid cell. Each key is handled by name:
 * WhenUpdated is reformatted as a date, UrgencyIndicator becomes a colour, Comment becomes plain
 * text, and every other value is shortened. Items follows the key order of the row, and the
 * urgency and comment keys add nothing to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using Xamarin.Forms;
using SYRINOR.Mobile.Helpers;
using Newtonsoft.Json;

namespace SYRINOR.Mobile.Models
{
    public class GenericGridItem
    {
        public GenericGridItem(JsonData jObject)
        {
            this.ItemData = jObject;
            this.Items = new List<string>();
            foreach (string key in this.ItemData.Keys)
            {
                try
                {
                    if (key == "WhenUpdated")
                    {
                        // The date is reparsed and shown with StaticValues.DateFormat followed by
                        // "HH:mm:ss".
                        var dateTimeResult = DateTime.Parse(this.ItemData[key].ToString());
                        var convertedDate = dateTimeResult.ToString($"{StaticValues.DateFormat} HH:mm:ss");
                        this.Items.Add(convertedDate);
                    }
                    else if (key == "UrgencyIndicator")
                    {
                        // Only the part before the first dash is read as a hex colour.
                        var splits = this.ItemData[key].ToString().Split('-');
                        this.UrgencyLevel = Color.FromHex(splits[0]);
                    }
                    else if (key == "Comment")
                    {
                        this.CommentHeading = $"{key}:";
                        // A value containing "{" is read as a JSON object, and its "html" entry is
                        // used.
                        if (this.ItemData[key].ToString().Contains("{"))
                        {
                            var jsonParse = JsonConvert.DeserializeObject<Dictionary<string, string>>(this.ItemData[key].ToString());
                            string htmlString = jsonParse["html"].Replace("<p>", string.Empty);
                            // Paragraph tags become line breaks, so "<p>a</p><p>b</p>" becomes
                            // "a\r\nb\r\n".
                            this.Comment = htmlString.Replace("</p>", "\r\n");
                        }
                        else
                        {
                            string htmlString = this.ItemData[key].ToString().Replace("<p>", string.Empty);
                            this.Comment = htmlString.Replace("</p>", "\r\n");
                        }
                        
                        
                    }
                    else
                    {
                        string value = this.ItemData[key].ToString();
                        // Values longer than 10 characters keep their first 7 followed by "...".
                        // For example, "ABCDEFGHIJK" becomes "ABCDEFG...", while a 10-character
                        // value stays whole.
                        if (value.Length > 10)
                        {
                            this.Items.Add($"{value.Substring(0, 7)}...");
                        }
                        else
                        {
                            this.Items.Add(value);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // A key that fails adds a "Could not add" entry to Items instead of stopping
                    // the row.
                    this.Items.Add($"Could not add {key} {ex.Message}");
                }
            }
        }

        public JsonData ItemData { get; set; }
        public List<string> Items { get; set; }
        public Color UrgencyLevel { get; set; }
        public string CommentHeading { get; set; }
        public string Comment { get; set; }
    }
}
