/*
 * Pulls placeholder values out of template strings and ids out of transaction links. Placeholders
 * are written as {|Field:n|} or {|Global:name|}. The delimiters are rewritten to '%' markers and
 * the text is split so that each placeholder starts its own piece. GetTransactionIds reads
 * paramFormId and paramTransactionId from a query string and leaves 0 for any id that is absent or
 * not a number.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SYRINOR.Mobile.Helpers
{
    public static class RegexHelper
    {
        /// <summary>
        /// Get the field ids in the regex 
        /// </summary>
        /// <param name="regex"></param>
        /// <returns></returns>
        public static List<int> GetIdsInRegex(string regex) 
        {
            var listOfIds = new List<int>();
            if (regex.Contains("{|Field:")) 
            {
                // For example, "a{|Field:12|}b" becomes "a_%Field:12%b", which splits on '_' into
                // "a" and "%Field:12%b".
                regex = regex.Replace("{|","_%");
                regex = regex.Replace("|}","%");

                var regexfields = regex.Split('_');

                // Procssing text in tn sections
                foreach (string str in regexfields) 
                {
                    if (str.Contains("%Field:")) 
                    {
                        // The greedy .* runs to the last '%' in the piece. A value that is not an
                        // integer, or a failed match with its empty group, throws in int.Parse and
                        // is only written to the console.
                        var regexColumn = Regex.Match(str, @"%Field:(?<val>.*)%");
                        try 
                        {
                            var fieldString = regexColumn.Groups["val"].Value;
                            // Each id is added once, in the order it is first seen.
                            if (!listOfIds.Contains(int.Parse(fieldString))) 
                            {
                                listOfIds.Add(int.Parse(fieldString));
                            }
                        }
                        catch(Exception e) 
                        {
                            Console.WriteLine(e.Message ?? "");
                        }
                    }
                }
            }
            return listOfIds;
        }
        public static List<string> GetGlobalParamValuesInRegex(string regex) 
        {
            var listOfIds = new List<string>();
            if (regex.Contains("{|Global:")) 
            {
                regex = regex.Replace("{|","_%");
                regex = regex.Replace("|}","%");

                // Splitting on "_%" rather than '_' keeps underscores inside names and drops the
                // leading '%', which the match below adds back. For example,
                // "{|Global:Tenant_Name|}" yields "Tenant_Name".
                var regexfields = regex.Split(new[] { "_%" }, StringSplitOptions.None);

                // Procssing text in tn sections
                foreach (string str in regexfields) 
                {
                    // A piece with no closing '%' fails the match, and its empty group adds "" to
                    // the list once.
                    if (str.Contains("Global:")) 
                    {
                        var regexColumn = Regex.Match("%" + str, @"%Global:(?<val>.*)%");
                        try 
                        {
                            var fieldString = regexColumn.Groups["val"].Value;
                            if (!listOfIds.Contains(fieldString)) 
                            {
                                listOfIds.Add(fieldString);
                            }
                        }
                        catch(Exception e) 
                        {
                            Console.WriteLine(e.Message ?? "");
                        }
                    }
                }
            }
            return listOfIds;
        }

        /// <summary>
        /// Get ids from a transaction url
        /// </summary>
        /// <param name="regex"></param>
        /// <returns></returns>
        public static (int formId, int transactionId) GetTransactionIds(string regex) 
        {
            int formId = 0;
            int transactionId = 0;
            // Removing the fixed prefix leaves "paramFormId=…&paramTransactionId=…", with the form
            // id expected first and the transaction id second. For example,
            // "setup/transaction/view?paramFormId=4&paramTransactionId=9" gives (4, 9).
            var parts = regex.Replace("setup/transaction/view?", string.Empty).Split('&');
            if(regex.Contains("paramFormId")) 
            {
                // If the form key is not in the first part, the match is empty, int.Parse fails,
                // and formId stays 0.
                var rgxform = Regex.Match(parts[0], @"paramFormId=(?<form>.*)");
                try 
                {
                    formId = int.Parse(rgxform.Groups["form"].Value);
                }
                catch(Exception e) 
                {
                    Console.WriteLine(e.Message ?? "");
                }
            }
            if(regex.Contains("paramTransactionId")) 
            {
                // When the transaction key is present but there is no '&', the id is left as 0.
                var rgxstep = Regex.Match(parts.Length > 1 ? parts[1] : string.Empty, @"paramTransactionId=(?<trans>.*)");
                try 
                {
                    transactionId = int.Parse(rgxstep.Groups["trans"].Value);
                }
                catch(Exception e) 
                {
                    Console.WriteLine(e.Message ?? "");
                }
            }
            return(formId, transactionId);
        }
    }
}
