/*
 * Carries one notification's user id, document number, activity, list of users and error message.
 */
namespace SYRINOR.Mobile.Models
{
    public class SignalRNotification
    {
        public int UserId { get; set; }

        public string DocumentNumber { get; set; }

        public string Activity { get; set; }

        public string[] Users { get; set; }

        public string ErrorMessage { get; set; }
    }
}
