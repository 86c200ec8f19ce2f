// Stand-in for the app's API server and its sign-in server, run on this machine:
//   dotnet run --project stubs/Server --urls http://127.0.0.1:5080 [--data path/to/data.json]
// Point the app's ApiUri and IdentityUri at the same URL. Tests start it in-process with Program.Build.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace SYRINOR.Server
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// Builds the server from command-line style arguments: --urls (e.g. http://127.0.0.1:5080) and
        /// --data (the data file; default data.json beside the server).
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var state = new ServerState(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
            builder.Services.AddSingleton(state);
            builder.Services.AddSignalR();

            var app = builder.Build();
            app.UseWebSockets();
            // Every API call needs a known bearer token (the hub's also in access_token); file downloads carry a one-time token instead.
            app.Use(async (c, next) =>
            {
                var path = c.Request.Path;
                if (path.StartsWithSegments("/api") && !path.StartsWithSegments("/api/FileStore/DownloadFile"))
                {
                    var token = SignIn.Bearer(c);
                    if (token == null && path.StartsWithSegments("/api/Notification"))
                    {
                        token = c.Request.Query["access_token"];
                    }
                    var user = state.UserByToken(token);
                    if (user == null)
                    {
                        c.Response.StatusCode = StatusCodes.Status401Unauthorized;
                        return;
                    }
                    c.Items["user"] = user;
                }
                await next();
            });
            SignIn.Map(app, state);
            new Api(state, app.Services.GetRequiredService<IHubContext<NotificationHub>>()).Map(app);
            app.MapHub<NotificationHub>("/api/Notification");
            return app;
        }
    }
}
