/*
 * Wraps a string-to-string dictionary, created empty so a new instance never has a null Data.
 */
using System.Collections.Generic;

namespace SYRINOR.Mobile.Models
{
    public class TranslationList
    {
        public TranslationList()
        {
            Data = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Data { get; set; }
    }
}
