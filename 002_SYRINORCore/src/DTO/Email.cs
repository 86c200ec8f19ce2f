/*
 * Carries a simple email message: sender, recipient, subject and body as strings, plus a date.
 */
using SYRINOR.Core.Models.Global;
using System;

namespace SYRINOR.Core.DTO
{
    public class Email
    {
        public string From { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime Date { get; set; }
    }
}
