/*
 * Describes a user who can be picked ad hoc, with an optional away period that decides
 * availability.
 */
using System;

namespace SYRINOR.Core.DTO
{
    public class AdhocUser
    {
        public int UserId { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool isAvailable
        {
            get
            {
                // Available unless both bounds are set and the current UTC time lies strictly
                // between them; with AwayFrom 09:00 and AwayTo 17:00, noon gives false and 09:00
                // exactly gives true.
                if (AwayFrom != null && AwayTo != null)
                {
                    if (AwayFrom.Value < DateTime.UtcNow && AwayTo.Value > DateTime.UtcNow)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        public DateTime? AwayFrom { get; set; }
        public DateTime? AwayTo { get; set; }
    }
}
