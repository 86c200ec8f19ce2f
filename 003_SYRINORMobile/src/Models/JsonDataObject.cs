/*
 * Turns one row of key/value data into a dropdown option. The constructor picks an Id and builds
 * Name as a flat list of alternating keys and values, with the chosen text column first. IsChecked
 * drives Opacity for selection display, and both setters call Changed after storing the value.
 */
using Controls.Models.Interfaces;
using Controls.ViewModel.Common;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Models
{
    public class JsonDataObject : BaseViewModel, IDropdownOption
    {
        public JsonDataObject()
        {

        }
        /// <summary>
        /// Example: data {"id":7,"city":"Oslo"} with columnForText "city" gives Name
        /// ["city","Oslo","id","7"], Id "7" and PickerName "Oslo".
        /// </summary>
        public JsonDataObject(Dictionary<string, object> data, string columnForText)
        {
            Data = data;
            Name = new List<string>();
            if (!string.IsNullOrEmpty(columnForText) && Data.ContainsKey(columnForText))
            {
                Name.Add(columnForText);
                Name.Add(Data[columnForText].ToString());
            }
            foreach (KeyValuePair<string, object> kvp in Data)
            {
                try
                {
                    // Matched case-insensitively; this entry and every entry enumerated after it
                    // are excluded from Id and Name.
                    if (kvp.Key.ToLower() == "hide_me")
                    {
                        break;
                    }

                    // Id is taken from the first entry's value, in the dictionary's enumeration
                    // order.
                    if (string.IsNullOrEmpty(Id))
                    {
                        Id = kvp.Value.ToString();
                    }

                    if (!string.IsNullOrEmpty(columnForText))
                    {
                        if (kvp.Key != columnForText)
                        {
                            Name.Add(kvp.Key);
                            // A null value throws NullReferenceException on ToString; the catch
                            // skips only that entry.
                            Name.Add(kvp.Value.ToString());
                        }
                    }
                    else
                    {
                        Name.Add(kvp.Key);
                        Name.Add(kvp.Value.ToString());
                    }

                }
                catch (Exception)
                {
                }

            }

            // Empty data, or "hide_me" as the first key with no text column, leaves fewer than two
            // entries and this index throws.
            PickerName = Name[1];
            // Starts at 0.5, which differs from the 0.7 an explicit deselect sets.
            Opacity = 0.5;
        }

        public int ParentId { get; set; }
        public List<string> Name { get; set; }
        public string PickerName { get; set; }
        bool isChecked { get; set; }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                Changed(nameof(IsChecked));
                if (value)
                {
                    Opacity = 1;
                }
                else
                {
                    Opacity = 0.7;
                }
            }
        }

        public Dictionary<string, object> Data { get; set; }

        public string Id { get; set; }

        public Command Command { get; set; }
        public IDropdownOption CommandParameter { get; set; }

        double opacity { get; set; }

        public double Opacity
        {
            get => opacity;
            set { opacity = value; Changed(nameof(Opacity)); }
        }

        public void Deselect()
        {
            IsChecked = false;
        }

        public void Select()
        {
            IsChecked = true;
        }
    }
}
