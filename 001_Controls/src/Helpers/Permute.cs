/*
 * Converts loosely formatted text into values: date patterns, booleans, numbers with a comma or a
 * dot as decimal mark, coordinate pairs for both the map and the device location types, and a
 * one-line address from a geocoding placemark. The coordinate parsers split the pair and pass each
 * half to StringToDouble, which splits off and rebuilds the fraction itself instead of parsing the
 * decimal mark.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Controls.Helpers
{
    public static class Permute
    {
        public static string SetDateFormat(string dateFormat)
        {
            // Uppercase Y is not a .NET year specifier, so "YYYY-MM-dd" becomes "yyyy-MM-dd".
            if (dateFormat.Contains("Y"))
            {
                dateFormat = dateFormat.Replace("Y", "y");
            }

            return dateFormat;
        }
        
		public static bool ObjToBool(object objectValue, bool defaultValue)
		{
			try
			{
				bool returnValue = false;
				string value = objectValue.ToString();
				value = value.ToLower();
				
				// Checks run in order on the lowercased text: any text containing "tr" or "yes",
				// or exactly "1", is true; empty or whitespace gives the default; anything else,
				// such as "0" or "no", is false.
				if (value.Contains("tr"))
				{
					returnValue = true;
				}
				else if (value.Contains("yes"))
				{
					returnValue = true;
				}
				else if (value == "1")
				{
					returnValue = true;
				}
				else if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
				{
					return defaultValue;
				}

				return returnValue;
			}
			catch (Exception ex)
			{
				// A null objectValue lands here through ToString and yields the default.
				Console.Write($"ObjToBool({ objectValue }): Could Not convert objectValue to boolean\r\n{ ex.Message }");
				return defaultValue;
			}
		}

		public static double StringToDouble(string stringValue)
		{
			double returnValue = 0;
            string[] valueSplit = new string[] { };
			
			// A comma takes precedence over a dot, and only the first two pieces are used, so
			// "1,234,5" reads as 1.234.
			if (stringValue.Contains(","))
			{
	            valueSplit = stringValue.Split(',');
			}
	        else if (stringValue.Contains("."))
			{
	            valueSplit = stringValue.Split('.');
			}
            else
            {
                valueSplit = new string[] { stringValue };
            }

            if (valueSplit.Length > 0)
            {
                // If the integer part does not parse, as for ",5" or an empty string, TryParse
                // leaves 0 and that is returned.
                if (double.TryParse(valueSplit[0], out returnValue))
                {
                    if (valueSplit.Length > 1)
                    {
                        double decimalValue = 0;
                        if (double.TryParse(valueSplit[1], out decimalValue))
                        {
                            // Fraction digits are scaled by their count: "12,05" gives 5 times
                            // 0.01, so 12.05.
                            double correction = Math.Pow(0.1, valueSplit[1].Length);
                            double extraValue = decimalValue * correction;

                            // The sign is read from the text rather than the value, so "-0.5"
                            // parses the integer part as zero yet still subtracts to -0.5.
                            if (valueSplit[0].Substring(0, 1) == "-")
                            {
                                returnValue -= extraValue;
                            }
                            else
                            {
                                returnValue += extraValue;
                            }
                        }
                    }
                }
            }

	        return returnValue;
		}

        public static Position StringToPosition(string coordinatesString)
        {
            double latitude = 0;
            double longitude = 0;

            try
            {
                string[] values = new string[] { };
                // A space wins over a comma; four comma pieces mean decimal commas, so "52,1,4,9"
                // is rebuilt as "52.1,4.9"; any piece count other than two, as with a doubled
                // space, leaves (0,0).
                if (coordinatesString.Contains(" "))
                {
                    values = coordinatesString.Split(' ');
                }
                else if (coordinatesString.Contains(","))
                {
                    values = coordinatesString.Split(',');

                    if (values.Length == 4)
                    {
                        coordinatesString = values[0] + "." + values[1] + "," + values[2] + "." + values[3];
                        values = coordinatesString.Trim().Split(',');
                    }
                }

                if (values.Length == 2)
                {
                    latitude = Permute.StringToDouble(values[0]);
                    longitude = Permute.StringToDouble(values[1]);
                }
            }
            catch (Exception ex)
            {
                // Errors, a null input among them, are logged and give (0,0).
                System.Console.WriteLine($"{ ex.Message }");
            }

            return new Position(latitude, longitude);
        }

        /// <summary>
        /// Same parsing as StringToPosition but returning the device location type, so the two must
        /// be kept in step.
        /// </summary>
        public static Location StringToLocation(string coordinatesString)
        {
            double latitude = 0;
            double longitude = 0;

            try
            {
                string[] values = new string[] { };
                if (coordinatesString.Contains(" "))
                {
                    values = coordinatesString.Split(' ');
                }
                else if (coordinatesString.Contains(","))
                {
                    values = coordinatesString.Split(',');

                    if (values.Length == 4)
                    {
                        coordinatesString = values[0] + "." + values[1] + "," + values[2] + "." + values[3];
                        values = coordinatesString.Trim().Split(',');
                    }
                }

                if (values.Length == 2)
                {
                    latitude = Permute.StringToDouble(values[0]);
                    longitude = Permute.StringToDouble(values[1]);
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"{ ex.Message }");
            }

            return new Location(latitude, longitude);
        }

		public static string PlaceMarkToString(Placemark placemark)
		{
            List<string> placemarkStringLines = new List<string>();

            placemarkStringLines.Add(placemark.SubThoroughfare);
            placemarkStringLines.Add(placemark.Thoroughfare);
            placemarkStringLines.Add(placemark.SubLocality);
            placemarkStringLines.Add(placemark.Locality);
            placemarkStringLines.Add(placemark.AdminArea);
            placemarkStringLines.Add(placemark.CountryName);
            placemarkStringLines.Add(placemark.PostalCode);

            List<string> tempStringLines = new List<string>();
            // Parts run from house number to postal code and null or empty ones are dropped, so a
            // placemark with only a street and a locality gives "street, locality".
            foreach (String item in placemarkStringLines)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    tempStringLines.Add(item);
                }
            }

			return string.Join(", ", tempStringLines);
		}
    }
}
