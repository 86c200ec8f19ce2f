// Stand-in for the API server's SignalR hub at /api/Notification. A client joins the group of the user
// its access token belongs to; the API sends "routing" to the users a routing reaches and "user" to a
// user whose data changed. Clients call nothing on it.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;

namespace SYRINOR.Server
{
    /// <summary>The payload of both messages, as the app reads it.</summary>
    public class SignalRNotification
    {
        public int UserId { get; set; }
        public string DocumentNumber { get; set; }
        public string Activity { get; set; }
        public string[] Users { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class NotificationHub : Hub
    {
        private readonly ServerState state;

        public NotificationHub(ServerState state)
        {
            this.state = state;
        }

        public static string Group(long userId) => "user-" + userId;

        public override async Task OnConnectedAsync()
        {
            var http = Context.GetHttpContext();
            string token = http?.Request.Query["access_token"];
            var user = state.UserByToken(string.IsNullOrEmpty(token) && http != null ? SignIn.Bearer(http) : token);
            if (user == null)
            {
                Context.Abort();
                return;
            }
            await Groups.AddToGroupAsync(Context.ConnectionId, Group((long)user["userId"]));
            await base.OnConnectedAsync();
        }
    }
}
