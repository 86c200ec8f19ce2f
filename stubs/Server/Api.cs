// Stand-in for the app's API server: every endpoint the 004 repositories call, answering in the
// envelopes the app parses (ApiWrapper with "data" and "links", ApiError with "errors"). Saves store
// in ServerState, lists list what was saved, routing actions move a routing on to the next activity's
// users, and the licence answers always refuse.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.ViewModels;
using ControlType = SYRINOR.Core.Enums.ControlType;
using DataType = SYRINOR.Core.Enums.DataType;

namespace SYRINOR.Server
{
    public class Api
    {
        /// <summary>
        /// Typed objects such as ApiWrapper and the DTOs come out with camelCase member names,
        /// while dictionary keys keep the case they were stored with.
        /// </summary>
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy { ProcessDictionaryKeys = false } },
        };

        // Routing action ids (RoutingAction enum).
        const int Approve = 1, Back = 2, Discard = 3, Hold = 4, AdHoc = 5, ReturnToOriginator = 6, Start = 7, End = 8,
            Resubmit = 10, ResubmitToPrevious = 11, Reply = 12, ReAllocate = 13, Reassign = 14;

        // Transaction status ids: Workflow, Finalized, Deleted.
        const int WorkflowStatus = 3, FinalizedStatus = 4, DeletedStatus = 5;

        /// <summary>
        /// The shared store behind every endpoint; handlers read and change it only inside Locked,
        /// so all requests see it one at a time.
        /// </summary>
        readonly ServerState state;
        /// <summary>
        /// Used only by Notify, which pushes to the per-user groups named by NotificationHub.Group.
        /// </summary>
        readonly IHubContext<NotificationHub> hub;

        public Api(ServerState state, IHubContext<NotificationHub> hub)
        {
            this.state = state;
            this.hub = hub;
        }

        /// <summary>
        /// Each handler that reads a request body awaits Body, or the form, before calling Locked,
        /// so the lock is never held across an await, which a lock block cannot contain.
        /// </summary>
        public void Map(WebApplication app)
        {

            // About and licences
            app.MapGet("/api/About/GetAboutViewModel", (HttpContext c) => Locked(() =>
            {
                // The stored about record is used when there is one, else an empty one, and its
                // licence status is always replaced by the refusing one from LicenceStatus.
                var about = state.Data["about"]?.ToObject<AboutViewModel>() ?? new AboutViewModel();
                about.LicenseStatusViewModel = LicenceStatus();
                return Wrap(c, about);
            }));
            // Not wrapped in Locked, because LicenceStatus reads nothing from the shared state.
            app.MapGet("/api/Licensing/RefreshLicensingStatus", (HttpContext c) => Wrap(c, LicenceStatus()));

            // Account, tenant and user
            app.MapPost("/api/Account/LoginUser", (HttpContext c) => Locked(() => Wrap(c, Account(Me(c)))));
            // Switches the caller to another tenant only when the username has a record there; the
            // choice is kept per username in state.CurrentTenant and the answer is that tenant's
            // record.
            app.MapPost("/api/Account/ChangeTenant", (HttpContext c, int tenantId) => Locked(() =>
            {
                var username = (string)Me(c)["username"];
                // The tenant is matched among all records state.UserRecords gives for the
                // username, so a user with records in tenants 1 and 2 can ask for either, and
                // asking for 3 gives 400.
                var record = state.UserRecords(username).FirstOrDefault(u => (int)u["tenantId"] == tenantId);
                if (record == null)
                {
                    return Error(c, 400, $"{username} has no access to tenant {tenantId}.");
                }
                state.CurrentTenant[username] = tenantId;
                return Wrap(c, Account(record));
            }));
            app.MapGet("/api/Tenant/GetByIdAsync", (HttpContext c, int id) => Locked(() =>
                Found(c, state.Find("tenants", "tenantId", id), $"Tenant {id}")));
            // The body is camelCased before merging because the app sends PascalCase names and
            // JObject.Merge matches names exactly, so "FirstName" would otherwise sit beside the
            // stored "firstName".
            app.MapPut("/api/User/UpdateUser", async (HttpContext c) =>
            {
                var body = CamelCase(await Body(c));
                return Locked(() => UpdateUser(c, body));
            });
            // Latitude, longitude and the device's time are taken from the body whatever the case
            // of their names; the user and tenant come from the caller, and whenReceived is the
            // server's UTC time.
            app.MapPost("/api/UserLocation", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() =>
                {
                    var me = Me(c);
                    var location = new JObject
                    {
                        ["userLocationId"] = state.NextId("userLocations", "userLocationId"),
                        ["userId"] = me["userId"],
                        ["tenantId"] = me["tenantId"],
                        ["latitude"] = Get(body, "Latitude"),
                        ["longitude"] = Get(body, "Longitude"),
                        ["whenUpdated"] = Get(body, "WhenUpdated"),
                        ["whenReceived"] = DateTime.UtcNow,
                    };
                    state.Array("userLocations").Add(location);
                    // The stored record itself is the answer, without the data and links envelope
                    // that Wrap adds.
                    return Out(location);
                });
            });
            // Tracking settings are stored per tenant under the tenant id as a string key.
            app.MapGet("/api/LocationTrackingSetup/GetSetupSettings", (HttpContext c) => Locked(() =>
            {
                var me = Me(c);
                // The stored settings are cloned so that adding userList below leaves them
                // unchanged; a tenant with none gets tracking off and empty lists.
                var setup = (JObject)state.Data["locationTracking"]?[(string)me["tenantId"]]?.DeepClone()
                    ?? new JObject { ["locationTrackingSetup"] = new JObject { ["mustTrack"] = false }, ["scheduleList"] = new JArray(), ["locationTrackingUsers"] = new JArray() };
                // The user list is always rebuilt from every user of the caller's tenant, never
                // taken from the stored settings.
                setup["userList"] = new JArray(TenantUsers(me).Select(UserJson));
                return Wrap(c, setup);
            }));

            // Menus, languages, sites, dashboards
            app.MapGet("/api/v2/SecurityGroup/GetMobileMenuItemsViewModelBySecurityGroupIdAsync", (HttpContext c, int securityGroupId) => Locked(() =>
            {
                var group = state.Find("securityGroups", "securityGroupId", securityGroupId);
                // Only the group's two menu members are sent, not the whole group record.
                return group == null
                    ? Error(c, 404, $"Security group {securityGroupId} not found.")
                    : Wrap(c, new JObject { ["mobileMenuSetting"] = group["mobileMenuSetting"], ["mobileMenuItems"] = group["mobileMenuItems"] });
            }));
            // Each language is answered with id copied from languageId, plus its name and culture
            // code; its translations are left out of the list.
            app.MapGet("/api/Language/GetAllAsync", (HttpContext c) => Locked(() =>
                Wrap(c, state.List("languages").Select(l => new JObject { ["id"] = l["languageId"], ["languageId"] = l["languageId"], ["languageName"] = l["languageName"], ["cultureCode"] = l["cultureCode"] }))));
            // The culture code is matched without regard to case, so "en-us" finds "en-US"; the
            // answer is that language's translations, or an empty object when it has none.
            app.MapGet("/api/Language/{cultureCode}", (HttpContext c, string cultureCode) => Locked(() =>
            {
                var language = state.List("languages").FirstOrDefault(l => string.Equals((string)l["cultureCode"], cultureCode, StringComparison.OrdinalIgnoreCase));
                return language == null ? Error(c, 404, $"Language {cultureCode} not found.") : Wrap(c, language["translations"] ?? new JObject());
            }));
            // Only the sites of the caller's tenant are listed.
            app.MapGet("/api/v2/Site/GetAllAsync", (HttpContext c) => Locked(() => Wrap(c, TenantList("sites", Me(c)))));
            // POST makes a new site and PUT changes an existing one; SaveSite does both.
            app.MapPost("/api/v2/Site", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() => SaveSite(c, body, true));
            });
            app.MapPut("/api/v2/Site", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() => SaveSite(c, body, false));
            });
            // A dashboard answers with its query's rows, filtered by a UserId parameter set to the
            // caller, so a query that names @UserId shows only the caller's rows; a missing
            // dashboard or query both give 404.
            app.MapPost("/api/Dashboard/GetDashboardDataByIdAsync", (HttpContext c, int dashboardId) => Locked(() =>
            {
                var dashboard = state.Find("dashboards", "dashboardId", dashboardId);
                var query = dashboard == null ? null : state.Find("queries", "queryId", (long)dashboard["queryId"]);
                return query == null
                    ? Error(c, 404, $"Dashboard {dashboardId} not found.")
                    : Wrap(c, RunQuery(query, new JArray(new JObject { ["Name"] = "UserId", ["Value"] = Me(c)["userId"] })));
            }));
            // The name must match exactly, case included.
            app.MapGet("/api/Dashboard/GetByNameAsync", (HttpContext c, string dashboardName) => Locked(() =>
                Found(c, state.List("dashboards").FirstOrDefault(d => (string)d["dashboardName"] == dashboardName), $"Dashboard {dashboardName}")));

            // Queries and reports
            app.MapGet("/api/Query/GetAllByCategoryNameAsync", (HttpContext c, string categoryName) => Locked(() =>
                Wrap(c, state.List("queries")
                    .Where(q => string.Equals((string)q["categoryName"], categoryName, StringComparison.OrdinalIgnoreCase))
                    .Select(q => state.QueryHeader((long)q["queryId"])))));
            app.MapPost("/api/Query/GetQueryResultAsync", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() =>
                {
                    // The query is looked up by QueryId first; when that finds nothing, QueryName
                    // is tried, so the app may send either.
                    var query = state.Find("queries", "queryId", (long?)Get(body, "QueryId") ?? 0)
                        ?? state.List("queries").FirstOrDefault(q => (string)q["queryName"] == (string)Get(body, "QueryName"));
                    return query == null
                        ? Error(c, 404, $"Query {Get(body, "QueryId")} not found.")
                        : Wrap(c, RunQuery(query, Get(body, "QueryParameterList")));
                });
            });
            // A report answers with its query's rows when it has a stored query, else with the
            // report's url as its data.
            app.MapPost("/api/Report/GetReportDataAsync", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() =>
                {
                    var report = state.Find("reports", "reportId", (long?)Get(body, "ReportId") ?? 0);
                    if (report == null)
                    {
                        return Error(c, 404, $"Report {Get(body, "ReportId")} not found.");
                    }
                    // A report without a queryId looks up id 0.
                    var query = state.Find("queries", "queryId", (long?)report["queryId"] ?? 0);
                    return Wrap(c, new JObject
                    {
                        ["reportId"] = report["reportId"],
                        ["reportName"] = report["reportName"],
                        ["reportTypeId"] = report["reportTypeId"],
                        ["data"] = query != null ? RunQuery(query, Get(body, "Parameters")) : report["url"],
                    });
                });
            });

            // Files
            app.MapPost("/api/FileStore/UploadFile", async (HttpContext c) =>
            {
                // The file sent under the form name "file" is taken, else the first file in the
                // form; with none the answer is 400.
                var form = await c.Request.ReadFormAsync();
                var file = form.Files["file"] ?? form.Files.FirstOrDefault();
                if (file == null)
                {
                    return Error(c, 400, "No file was sent.");
                }
                var bytes = new MemoryStream();
                // The upload is copied into memory before Locked, so the lock is not held while
                // the request is read.
                await file.CopyToAsync(bytes);
                return Locked(() =>
                {
                    // The new id fills both id and fileStoreId; fileTypeId is always 1, and link
                    // points back at GetByIdAsync on the base address that SignIn.Issuer gives for
                    // this request.
                    var id = state.NextId("files", "fileStoreId");
                    var record = new JObject
                    {
                        ["id"] = id,
                        ["fileStoreId"] = id,
                        ["fileStoreName"] = file.FileName,
                        ["fileTypeId"] = 1,
                        ["fileStoreSize"] = bytes.Length,
                        ["link"] = $"{SignIn.Issuer(c)}/api/FileStore/GetByIdAsync?id={id}",
                        ["whenUpdated"] = DateTime.UtcNow,
                        ["whoUpdated"] = Me(c)["userId"],
                    };
                    state.Array("files").Add(record);
                    // The record goes into the "files" list and the bytes into state.Files under
                    // the same id, which is where the token and download endpoints look for them.
                    state.Files[id] = bytes.ToArray();
                    // Built by hand instead of through Wrap, because the record sits one level
                    // deeper, under data.result.
                    return Out(new JObject { ["data"] = new JObject { ["result"] = record }, ["links"] = JObject.FromObject(Links(c)) });
                });
            });
            // Answers the stored record of the file, not its bytes.
            app.MapGet("/api/FileStore/GetByIdAsync", (HttpContext c, long id) => Locked(() =>
                Found(c, state.Find("files", "fileStoreId", id), $"File {id}")));
            // A token is only issued for an id whose bytes are held; it is mapped to that id until
            // it is used.
            app.MapGet("/api/FileStore/GenerateOneTimeAccessToken/{id:long}", (HttpContext c, long id) => Locked(() =>
            {
                if (!state.Files.ContainsKey(id))
                {
                    return Error(c, 404, $"File {id} not found.");
                }
                var token = ServerState.NewToken();
                state.OneTimeTokens[token] = id;
                return Out(new JObject { ["oneTimeToken"] = token });
            }));
            // Remove runs first, so a token is spent on its first use even when the id does not
            // match; the file name comes from the record and is null if the record is gone.
            app.MapGet("/api/FileStore/DownloadFile/{token}/{id:long}", (string token, long id) => Locked(() =>
                state.OneTimeTokens.Remove(token, out var fileId) && fileId == id && state.Files.TryGetValue(id, out var bytes)
                    ? Results.File(bytes, "application/octet-stream", (string)state.Find("files", "fileStoreId", id)?["fileStoreName"])
                    : Results.NotFound()));

            // Forms and transactions
            app.MapGet("/api/v2/Form/GetFormByIdAsync", (HttpContext c, long formId) => Locked(() =>
                Found(c, TenantForm(Me(c), formId), $"Form {formId}")));
            // New transactions are the tenant's forms that no process uses; the process list is
            // not filtered by tenant, so a form used by any process is left out.
            app.MapGet("/api/v2/Transaction/GetNewTransactionsForMobile", (HttpContext c) => Locked(() =>
            {
                var processForms = state.List("processes").Select(p => (long)p["formId"]).ToList();
                // Each form is listed as an item without a transaction, so its transaction id is 0
                // and its document number is empty.
                return Wrap(c, TenantList("forms", Me(c)).Where(f => !processForms.Contains((long)f["formId"])).Select(f => TransactionItem(c, f, null)));
            }));
            // Lists the caller's own transactions in their current tenant that belong to no
            // process and are not deleted, newest first by id.
            app.MapGet("/api/v2/Transaction/GetTransactions", (HttpContext c) => Locked(() =>
            {
                var me = Me(c);
                return Wrap(c, state.List("transactions")
                    .Where(t => (long)t["ownerId"] == (long)me["userId"] && (int)t["tenantId"] == (int)me["tenantId"]
                        && (long)t["processId"] == 0 && (int)t["transactionStatusId"] != DeletedStatus)
                    .OrderByDescending(t => (long)t["transactionId"])
                    .Select(t => TransactionItem(c, TenantForm(me, (long)t["formId"]), t)));
            }));
            app.MapGet("/api/v2/Transaction/GetViewModelByIdDeepAsync", (HttpContext c, long formId, long transactionId) => Locked(() =>
                TransactionViewModelAnswer(c, formId, transactionId)));
            // The same answer as GetViewModelByIdDeepAsync, with the two ids read from the body;
            // missing ids count as 0.
            app.MapPost("/api/v2/Transaction/GetSyncViewModelFromForm", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() => TransactionViewModelAnswer(c, (long?)Get(body, "FormId") ?? 0, (long?)Get(body, "TransactionId") ?? 0));
            });
            // POST stores a new transaction and PUT changes a stored one; SaveTransaction does
            // both.
            app.MapPost("/api/v2/Transaction", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() => SaveTransaction(c, body, true));
            });
            app.MapPut("/api/v2/Transaction", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() => SaveTransaction(c, body, false));
            });

            // Workflows
            app.MapGet("/api/v2/Routing/GetNewRoutableTransactions", (HttpContext c) => Locked(() =>
            {
                // A process can be started by the caller when they hold one of the roles of its
                // start activity.
                var me = Me(c);
                return Wrap(c, TenantList("processes", me)
                    .Where(p => HasRole(me, StartActivity(p)["roleIds"]))
                    .Select(p => RoutingItem(p, null, me)));
            }));
            // Lists the tenant's open routings that are assigned to the caller, newest first by
            // routing id.
            app.MapGet("/api/v2/Routing/GetRoutableTransactions", (HttpContext c) => Locked(() =>
            {
                var me = Me(c);
                return Wrap(c, state.List("routings")
                    .Where(r => (string)r["status"] == "open" && (int)r["tenantId"] == (int)me["tenantId"] && IsAssigned(r, me))
                    .OrderByDescending(r => (long)r["routingId"])
                    .Select(r => RoutingItem(state.Find("processes", "processId", (long)r["processId"]), r, me)));
            }));
            // The view model of a routing not yet started, standing at the process's start
            // activity.
            app.MapGet("/api/v2/Routing/GetNewRoutingViewModel", (HttpContext c, long processId) => Locked(() =>
            {
                var process = TenantProcess(Me(c), processId);
                return process == null ? Error(c, 404, $"Process {processId} not found.") : Wrap(c, RoutingViewModel(c, process, null));
            }));
            app.MapGet("/api/v2/Routing/GetRoutingViewModel", (HttpContext c, long routingId) => Locked(() => RoutingViewModelAnswer(c, routingId)));
            // The same answer as GetRoutingViewModel, with the routing id read from the body.
            app.MapPost("/api/v2/Routing/GetSyncVieModelFromForm", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() => RoutingViewModelAnswer(c, (long?)Get(body, "RoutingId") ?? 0));
            });
            // Every user of the caller's tenant except the one whose id is forUserId, as
            // candidates to receive a routing ad hoc.
            app.MapGet("/api/v2/Routing/GetAdhocUsers", (HttpContext c, int forUserId) => Locked(() =>
                Wrap(c, TenantUsers(Me(c)).Where(u => (int)u["userId"] != forUserId).Select(u => new AdhocUser
                {
                    UserId = (int)u["userId"],
                    Username = (string)u["username"],
                    FirstName = (string)u["userPersonal"]?["firstName"],
                    LastName = (string)u["userPersonal"]?["lastName"],
                }))));
            // POST starts a routing and PUT acts on one; both answer with the routing id.
            app.MapPost("/api/v2/Routing", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() => StartRouting(c, body));
            });
            app.MapPut("/api/v2/Routing", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Locked(() => ActOnRouting(c, body));
            });
        }

        #region Answers

        /// <summary>
        /// Everything the answer does runs under state.Gate, serializing the JSON included, so an
        /// answer never sees objects that another request is changing halfway.
        /// </summary>
        IResult Locked(Func<IResult> answer)
        {
            lock (state.Gate)
            {
                return answer();
            }
        }

        /// <summary>
        /// Serializes with Settings and sends the text as UTF-8 JSON with the given status, 200
        /// unless stated.
        /// </summary>
        IResult Out(object body, int status = 200) =>
            Results.Text(JsonConvert.SerializeObject(body, Settings), "application/json", Encoding.UTF8, status);

        /// <summary>
        /// The self link is the request's path and query string, e.g.
        /// "/api/Tenant/GetByIdAsync?id=2".
        /// </summary>
        ApiWrapperLink Links(HttpContext c) => new ApiWrapperLink { self = c.Request.Path + c.Request.QueryString };

        /// <summary>
        /// A sequence of JSON tokens, such as a LINQ Select of JObjects, is turned into a JArray
        /// here, inside the lock; a JObject or JArray is itself a sequence of tokens, so those are
        /// passed on unchanged.
        /// </summary>
        IResult Wrap(HttpContext c, object data) =>
            Out(new ApiWrapper<object> { Data = data is IEnumerable<JToken> tokens && data is not JToken ? new JArray(tokens) : data, Links = Links(c) });

        /// <summary>
        /// Errors travel in the envelope the app parses as ApiError: an "errors" array holding the
        /// one message, plus the self link, with the given status.
        /// </summary>
        IResult Error(HttpContext c, int status, string message) =>
            Out(new JObject { ["errors"] = new JArray(message), ["links"] = JObject.FromObject(Links(c)) }, status);

        /// <summary>
        /// A null item gives 404 with a message such as "Tenant 3 not found.", otherwise the item
        /// is wrapped.
        /// </summary>
        IResult Found(HttpContext c, JObject item, string what) =>
            item == null ? Error(c, 404, what + " not found.") : Wrap(c, item);

        /// <summary>
        /// Reads the whole body as text and hands it to ServerState.ParseJson.
        /// </summary>
        async Task<JObject> Body(HttpContext c)
        {
            using var reader = new StreamReader(c.Request.Body);
            return ServerState.ParseJson(await reader.ReadToEndAsync());
        }

        /// <summary>A member of a request body, whatever the case of its name (the app sends PascalCase).</summary>
        JToken Get(JToken json, string name)
        {
            var value = (json as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase);
            // A token that is not an object, a missing member and a JSON null all give null, so
            // callers can fall back with ?? as in (long?)Get(body, "FormId") ?? 0.
            return value == null || value.Type == JTokenType.Null ? null : value;
        }

        /// <summary>
        /// Lowercases the first letter of every member name, going into nested objects and into
        /// objects inside arrays, so {"UserPersonal":{"FirstName":"A"}} becomes
        /// {"userPersonal":{"firstName":"A"}}; other values are kept as they are.
        /// </summary>
        JObject CamelCase(JObject json)
        {
            var result = new JObject();
            foreach (var property in json.Properties())
            {
                var value = property.Value switch
                {
                    JObject o => CamelCase(o),
                    JArray a => new JArray(a.Select(i => i is JObject o ? CamelCase(o) : i)),
                    _ => property.Value,
                };
                result[char.ToLowerInvariant(property.Name[0]) + property.Name.Substring(1)] = value;
            }
            return result;
        }

        /// <summary>
        /// Every licence exceeded, as the licence server answers here: the app's licence check stays in force.
        /// </summary>
        LicenseStatusViewModel LicenceStatus()
        {
            // One licence status is made for each LicenseTypes value, numbered 1, 2, 3 and so on
            // in enum order, every one marked Exceeded and stamped with the current UTC time.
            var types = Enum.GetValues(typeof(LicenseTypes)).Cast<LicenseTypes>().ToList();
            return new LicenseStatusViewModel
            {
                LicenseTypeList = types.Select(t => new LicenseType { LicenseTypeId = (int)t, LicenseTypeName = t.ToString() }).ToList(),
                LicenseStatusList = types.Select((t, i) => new LicenseStatus
                {
                    LicenseStatusId = i + 1,
                    LicenseRecordId = i + 1,
                    LicenseTypeId = (int)t,
                    LicenseStatusTypeId = (int)LicenseStatusTypes.Exceeded,
                    Title = $"{t} licence exceeded",
                    Message = $"No {t} licence is held: 0 of the cap.",
                    WhenUpdated = DateTime.UtcNow,
                }).ToList(),
            };
        }

        #endregion

        #region Users

        /// <summary>
        /// The caller's user record, as placed in c.Items under "user"; every handler takes the
        /// caller's user and tenant ids from it.
        /// </summary>
        JObject Me(HttpContext c) => (JObject)c.Items["user"];

        /// <summary>
        /// The (int) casts make tenant ids compare as numbers whatever numeric type they were
        /// stored with.
        /// </summary>
        IEnumerable<JObject> TenantUsers(JObject me) => state.List("users").Where(u => (int)u["tenantId"] == (int)me["tenantId"]);

        /// <summary>
        /// The cast is to int? so items without a tenantId never match any tenant and stay out of
        /// every list.
        /// </summary>
        IEnumerable<JObject> TenantList(string list, JObject me) => state.List(list).Where(o => (int?)o["tenantId"] == (int)me["tenantId"]);

        /// <summary>
        /// First and last names joined by a space and trimmed, so a user with only the first name
        /// "Ann" gives "Ann".
        /// </summary>
        string FullName(JObject user) => $"{user["userPersonal"]?["firstName"]} {user["userPersonal"]?["lastName"]}".Trim();

        /// <summary>A user record as the app reads it: with its tenant and the roles of its role list.</summary>
        JObject UserJson(JObject user)
        {
            // The record is cloned so that id, tenant and roles are added to the copy and never
            // stored.
            var json = (JObject)user.DeepClone();
            json["id"] = user["userId"];
            // The tenant is attached as a copy, and is null when no tenant has that id.
            json["tenant"] = state.Find("tenants", "tenantId", (long)user["tenantId"])?.DeepClone();
            // Each role link gets the user's id and a copy of its role; a missing role leaves the
            // role null.
            foreach (var userRole in json["userRoleList"]?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
            {
                userRole["userId"] = user["userId"];
                userRole["role"] = state.Find("roles", "roleId", (long)userRole["roleId"])?.DeepClone();
            }
            foreach (var group in json["securityGroupUserList"]?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
            {
                group["userId"] = user["userId"];
            }
            return json;
        }

        /// <summary>The answer of LoginUser and ChangeTenant: the user and the tenants they may work in.</summary>
        JObject Account(JObject user) => new JObject
        {
            ["user"] = UserJson(user),
            ["tenants"] = new JArray(state.UserRecords((string)user["username"]).Select(u => new JObject
            {
                ["Item1"] = u["tenantId"],
                ["Item2"] = state.Find("tenants", "tenantId", (long)u["tenantId"])?["tenantName"],
            })),
        };

        /// <summary>
        /// The caller's identity, tenant and role and group lists are removed from the body first,
        /// so an update can change their details but never who they are or what they may do.
        /// </summary>
        IResult UpdateUser(HttpContext c, JObject body)
        {
            var me = Me(c);
            foreach (var key in new[] { "id", "userId", "tenantId", "username", "tenant", "userRoleList", "securityGroupUserList" })
            {
                body.Remove(key);
            }
            // Arrays in the body replace the stored arrays whole, and null values in the body are
            // skipped, so sending null never clears a stored member.
            me.Merge(body, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Ignore });
            // The user is told through the "user" hub method that their record changed.
            Notify("user", new[] { (long)me["userId"] }, new SignalRNotification { UserId = (int)me["userId"] });
            return Wrap(c, UserJson(me));
        }

        /// <summary>
        /// True when any roleId in the user's role list is among roleIds; a user without a role
        /// list, or null roleIds, gives false.
        /// </summary>
        bool HasRole(JObject user, JToken roleIds) =>
            user["userRoleList"]?.Any(r => roleIds?.Any(id => (long)id == (long)r["roleId"]) == true) == true;

        void Notify(string method, IEnumerable<long> userIds, SignalRNotification notification)
        {
            // Each user is sent to once even if their id appears twice; the sends are started and
            // not awaited.
            foreach (var userId in userIds.Distinct())
            {
                _ = hub.Clients.Group(NotificationHub.Group(userId)).SendAsync(method, notification);
            }
        }

        #endregion

        #region Queries

        /// <summary>
        /// A query's rows, keeping only the rows whose column of a parameter's name holds its value,
        /// for each parameter the query text names (e.g. "@UserId").
        /// </summary>
        JArray RunQuery(JObject query, JToken parameters)
        {
            IEnumerable<JObject> rows = query["rows"]?.OfType<JObject>() ?? Enumerable.Empty<JObject>();
            var text = (string)query["queryString"] ?? string.Empty;
            foreach (var parameter in parameters?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
            {
                var name = (string)Get(parameter, "Name");
                var value = Get(parameter, "Value")?.ToString();
                if (!string.IsNullOrEmpty(name) && value != null && text.IndexOf("@" + name, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // Values are compared as text, so a parameter value 7 keeps rows whose column
                    // holds 7 or "7"; a parameter not named in the query text, with no name or
                    // with a null value, filters nothing.
                    rows = rows.Where(r => r.GetValue(name, StringComparison.OrdinalIgnoreCase)?.ToString() == value).ToList();
                }
            }
            // The rows are copied so the caller can change them without touching the stored query.
            return new JArray(rows.Select(r => r.DeepClone()));
        }

        /// <summary>
        /// For a new site a fresh siteId is taken and the caller's tenant set; for a change the
        /// site must be in the caller's tenant, else 404.
        /// </summary>
        IResult SaveSite(HttpContext c, JObject body, bool isNew)
        {
            var me = Me(c);
            var site = isNew ? new JObject { ["siteId"] = state.NextId("sites", "siteId"), ["tenantId"] = me["tenantId"] }
                : TenantList("sites", me).FirstOrDefault(s => (long)s["siteId"] == ((long?)Get(body, "SiteId") ?? 0));
            if (site == null)
            {
                return Error(c, 404, $"Site {Get(body, "SiteId")} not found.");
            }
            site["id"] = site["siteId"];
            // Name and description are always overwritten from the body, so a member left out of
            // the body becomes null.
            site["siteName"] = Get(body, "SiteName");
            site["siteDescription"] = Get(body, "SiteDescription");
            site["whenUpdated"] = DateTime.UtcNow;
            if (isNew)
            {
                // Only a new site is added to the list; a changed one is the stored object itself,
                // already changed in place.
                state.Array("sites").Add(site);
            }
            return Wrap(c, site);
        }

        #endregion

        #region Transactions

        JObject TenantForm(JObject me, long formId) => TenantList("forms", me).FirstOrDefault(f => (long)f["formId"] == formId);

        JObject TenantTransaction(JObject me, long transactionId) =>
            TenantList("transactions", me).FirstOrDefault(t => (long)t["transactionId"] == transactionId);

        /// <summary>
        /// The form's type prefix followed by the number padded to nine digits, so prefix "PO" and
        /// number 42 give "PO000000042"; without a transaction it is empty.
        /// </summary>
        string DocumentNumber(JObject form, JObject transaction) =>
            transaction == null ? string.Empty : $"{form["transactionType"]?["prefix"]}{(long)transaction["documentNumber"]:D9}";

        /// <summary>
        /// The statuses whose ids the form lists, in the order of the stored status list, each with
        /// id copied from transactionStatusId.
        /// </summary>
        JToken StatusList(JObject form) => new JArray(state.List("transactionStatuses")
            .Where(s => form["transactionStatusIds"]?.Any(id => (int)id == (int)s["transactionStatusId"]) == true)
            .Select(s => new JObject { ["id"] = s["transactionStatusId"], ["transactionStatusId"] = s["transactionStatusId"], ["transactionStatusName"] = s["transactionStatusName"] }));

        /// <summary>
        /// Only UserId and TenantId carry real values; the three role parameters are always 0 or
        /// empty.
        /// </summary>
        JArray GlobalParameters(JObject me) => new JArray(
            new JObject { ["name"] = "UserId", ["value"] = me["userId"], ["type"] = (int)DataType.Integer },
            new JObject { ["name"] = "TenantId", ["value"] = me["tenantId"], ["type"] = (int)DataType.Integer },
            new JObject { ["name"] = "RoleId", ["value"] = 0, ["type"] = (int)DataType.Integer },
            new JObject { ["name"] = "RoleName", ["value"] = string.Empty, ["type"] = (int)DataType.Text },
            new JObject { ["name"] = "RoleDescription", ["value"] = string.Empty, ["type"] = (int)DataType.Text });

        /// <summary>
        /// Every column of every row of the form, in order.
        /// </summary>
        IEnumerable<JObject> Columns(JObject form) => form["formRows"].SelectMany(r => r["formColumns"]).OfType<JObject>();

        /// <summary>
        /// The fields of every column whose controlTypeId matches, in form order.
        /// </summary>
        IEnumerable<JObject> Fields(JObject form, int controlTypeId) =>
            Columns(form).SelectMany(c => c["fields"].OfType<JObject>()).Where(f => (int)f["controlTypeId"] == controlTypeId);

        /// <summary>
        /// The form's data: a row per column holding every field (its stored value, else its default
        /// value, formulas left empty), and the stored rows of each grid column.
        /// </summary>
        JObject TransactionData(JObject form, JToken stored)
        {
            var data = new JObject();
            foreach (var column in Columns(form))
            {
                // Column ids are used as the keys of the data object.
                var key = (string)column["formColumnId"];
                // Column type 2 holds grid rows: its stored rows are copied whole, or it starts
                // empty.
                if ((int)column["columnTypeId"] == 2)
                {
                    data[key] = stored?[key] is JArray rows ? rows.DeepClone() : new JArray();
                    continue;
                }
                var row = new JObject();
                foreach (var field in column["fields"].OfType<JObject>())
                {
                    var defaultValue = (string)field["defaultValue"] ?? string.Empty;
                    // Each field starts with its default value, except a default holding "{|",
                    // which starts empty.
                    row[(string)field["fieldId"]] = defaultValue.Contains("{|") ? string.Empty : defaultValue;
                }
                // The stored row then overrides the defaults member by member, so a field that was
                // never stored keeps its default and stored members for removed fields stay.
                if (stored?[key]?.FirstOrDefault() is JObject saved)
                {
                    foreach (var property in saved.Properties())
                    {
                        row[property.Name] = property.Value.DeepClone();
                    }
                }
                // A non-grid column is always an array of exactly one row.
                data[key] = new JArray(row);
            }
            return data;
        }

        /// <summary>
        /// The single row of the field's column in the data, or null when the data has no such
        /// column.
        /// </summary>
        JObject Cell(JObject form, JObject data, JObject field) => data[(string)field["formColumnId"]]?.FirstOrDefault() as JObject;

        /// <summary>
        /// With no transaction the ids, status and number are 0 and the data holds only defaults,
        /// which is how a blank form is offered.
        /// </summary>
        JObject TransactionViewModel(JObject me, JObject form, JObject transaction)
        {
            return new JObject
            {
                ["form"] = form.DeepClone(),
                ["transaction"] = new JObject
                {
                    ["id"] = transaction?["transactionId"] ?? 0,
                    ["transactionId"] = transaction?["transactionId"] ?? 0,
                    ["transactionName"] = form["formName"],
                    ["transactionTypeId"] = form["transactionTypeId"],
                    ["transactionStatusId"] = transaction?["transactionStatusId"] ?? 0,
                    ["documentNumber"] = transaction?["documentNumber"] ?? 0,
                    ["formId"] = form["formId"],
                    ["whenUpdated"] = transaction?["whenUpdated"],
                },
                ["transactionData"] = TransactionData(form, transaction?["transactionData"]),
                ["transactionStatusList"] = StatusList(form),
                ["transactionArchiveList"] = new JArray(),
                ["globalParameterList"] = GlobalParameters(me),
                ["whenUpdated"] = transaction?["whenUpdated"] ?? form["whenUpdated"],
            };
        }

        /// <summary>
        /// A transaction id of 0 or less asks for a blank form; a positive one must be a
        /// transaction of the caller's tenant that belongs to this form, so transaction 9 of form 6
        /// asked for as form 5 gives 404.
        /// </summary>
        IResult TransactionViewModelAnswer(HttpContext c, long formId, long transactionId)
        {
            var me = Me(c);
            var form = TenantForm(me, formId);
            var transaction = transactionId > 0 ? TenantTransaction(me, transactionId) : null;
            if (form == null || (transactionId > 0 && (transaction == null || (long)transaction["formId"] != formId)))
            {
                return Error(c, 404, $"Transaction {transactionId} of form {formId} not found.");
            }
            return Wrap(c, TransactionViewModel(me, form, transaction));
        }

        /// <summary>
        /// A list entry of a transaction outside any workflow: process and routing ids are always
        /// 0, and the status name is empty when there is no transaction.
        /// </summary>
        JObject TransactionItem(HttpContext c, JObject form, JObject transaction)
        {
            var status = transaction == null ? null : state.Find("transactionStatuses", "transactionStatusId", (long)transaction["transactionStatusId"]);
            return new JObject
            {
                ["processId"] = 0,
                ["routingId"] = 0,
                ["formId"] = form["formId"],
                ["transactionId"] = transaction?["transactionId"] ?? 0,
                ["formName"] = form["formName"],
                ["transactionName"] = form["formName"],
                ["transactionTypeName"] = form["transactionType"]?["transactionTypeName"],
                ["transactionStatusName"] = status?["transactionStatusName"] ?? string.Empty,
                ["documentNumber"] = DocumentNumber(form, transaction),
                ["urgencyIndicator"] = 0,
                ["documentDate"] = transaction?["whenCreated"] ?? form["whenUpdated"],
                ["whenUpdated"] = transaction?["whenUpdated"] ?? form["whenUpdated"],
                ["link"] = $"{SignIn.Issuer(c)}/setup/transaction/view?paramFormId={form["formId"]}"
                    + (transaction == null ? string.Empty : $"&paramTransactionId={transaction["transactionId"]}"),
            };
        }

        /// <summary>A new transaction of the form's type, numbered by the type's sequence.</summary>
        JObject NewTransaction(JObject me, JObject form, long processId)
        {
            // The transaction type's sequence is advanced and saved, so numbers run 1, 2, 3 per
            // type; a form whose type is not found gets number 1 each time and nothing is saved.
            var type = state.Find("transactionTypes", "transactionTypeId", (long)form["transactionTypeId"]);
            var number = ((long?)type?["sequenceNumber"] ?? 0) + 1;
            if (type != null)
            {
                type["sequenceNumber"] = number;
            }
            var transaction = new JObject
            {
                ["transactionId"] = state.NextId("transactions", "transactionId"),
                ["tenantId"] = me["tenantId"],
                ["formId"] = form["formId"],
                ["processId"] = processId,
                ["ownerId"] = me["userId"],
                ["documentNumber"] = number,
                ["whenCreated"] = DateTime.UtcNow,
            };
            // The transaction is stored at once, without a status, so each caller sets the status
            // and must take it out again if a later step fails.
            state.Array("transactions").Add(transaction);
            return transaction;
        }

        /// <summary>Stores the columns sent, keeping the stored ones not sent.</summary>
        void Store(JObject transaction, JObject data)
        {
            // A transaction without a data object, or with one of another kind, gets a new empty
            // one first.
            if (transaction["transactionData"] is not JObject stored)
            {
                transaction["transactionData"] = stored = new JObject();
            }
            foreach (var column in data?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                // Each column sent replaces the stored column whole: stored {A, B} with {B} sent
                // keeps A and takes the new B.
                stored[column.Name] = column.Value.DeepClone();
            }
        }

        IResult SaveTransaction(HttpContext c, JObject body, bool isNew)
        {
            var me = Me(c);
            var formId = (long?)Get(body, "FormId") ?? 0;
            var form = TenantForm(me, formId);
            if (form == null)
            {
                return Error(c, 404, $"Form {formId} not found.");
            }
            // The status is checked against the form before any transaction is made, so a refused
            // status never uses up a document number.
            var statusId = (int?)Get(body, "TransactionStatusId") ?? 0;
            if (form["transactionStatusIds"]?.Any(id => (int)id == statusId) != true)
            {
                return Error(c, 400, $"Status {statusId} is not an action of {form["formName"]}.");
            }
            // A new transaction is made and numbered here; a change must find the transaction in
            // the caller's tenant.
            var transaction = isNew ? NewTransaction(me, form, 0) : TenantTransaction(me, (long?)Get(body, "TransactionId") ?? 0);
            // The transaction must belong to the form sent, else 404.
            if (transaction == null || (long)transaction["formId"] != formId)
            {
                return Error(c, 404, $"Transaction {Get(body, "TransactionId")} of form {formId} not found.");
            }
            transaction["transactionStatusId"] = statusId;
            Store(transaction, Get(body, "TransactionData") as JObject);
            transaction["whenUpdated"] = DateTime.UtcNow;
            transaction["whoUpdated"] = me["userId"];
            // The answer is the transaction id alone, wrapped.
            return Wrap(c, (long)transaction["transactionId"]);
        }

        #endregion

        #region Workflows

        JObject TenantProcess(JObject me, long processId) => TenantList("processes", me).FirstOrDefault(p => (long)p["processId"] == processId);

        /// <summary>
        /// The process's activity with that id, or null when it has none.
        /// </summary>
        JObject Activity(JObject process, long activityId) =>
            process["activities"].OfType<JObject>().FirstOrDefault(a => (long)a["activityId"] == activityId);

        JObject StartActivity(JObject process) => Activity(process, (long)process["startActivityId"]);

        /// <summary>
        /// True when the user's id is among the routing's assigned user ids.
        /// </summary>
        bool IsAssigned(JObject routing, JObject user) => routing["assignedUserIds"].Any(id => (long)id == (long)user["userId"]);

        /// <summary>
        /// Ids that find no record are dropped, and null ids give an empty list.
        /// </summary>
        IEnumerable<JObject> Lookup(string list, string key, JToken ids) =>
            ids?.Select(id => state.Find(list, key, (long)id)).Where(o => o != null) ?? Enumerable.Empty<JObject>();

        /// <summary>
        /// A list entry of a workflow: with no routing it offers the process to start, standing at
        /// its start activity, with id 0 and an empty status.
        /// </summary>
        JObject RoutingItem(JObject process, JObject routing, JObject me)
        {
            var form = TenantForm(me, (long)process["formId"]);
            var transaction = routing == null ? null : TenantTransaction(me, (long)routing["transactionId"]);
            return new JObject
            {
                ["processId"] = process["processId"],
                ["routingId"] = routing?["routingId"] ?? 0,
                ["formId"] = process["formId"],
                ["transactionId"] = routing?["transactionId"] ?? 0,
                ["processName"] = process["processName"],
                ["processDescription"] = process["processDescription"],
                ["formName"] = form?["formName"],
                ["transactionName"] = process["processName"],
                ["transactionTypeName"] = form?["transactionType"]?["transactionTypeName"],
                ["transactionStatusName"] = routing == null ? string.Empty : "Workflow",
                ["activityName"] = Activity(process, (long?)routing?["activityId"] ?? (long)process["startActivityId"])?["activityName"],
                ["documentNumber"] = form == null ? string.Empty : DocumentNumber(form, transaction),
                ["urgencyIndicator"] = routing?["urgencyId"] ?? 0,
                ["documentDate"] = routing?["documentDate"] ?? form?["whenUpdated"],
                ["whenUpdated"] = routing?["whenUpdated"] ?? form?["whenUpdated"],
            };
        }

        /// <summary>A new routing of the process (routing null) or a routing where it stands now.</summary>
        JObject RoutingViewModel(HttpContext c, JObject process, JObject routing)
        {
            // Reads the caller's form and transaction for the process and the routing, with the
            // routing's current activity or, when there is none, the process's start activity.
            var me = Me(c);
            var form = TenantForm(me, (long)process["formId"]);
            var activity = routing == null ? StartActivity(process) : Activity(process, (long)routing["activityId"]);
            var transaction = routing == null ? null : TenantTransaction(me, (long)routing["transactionId"]);
            var actions = activity["routingActionIds"].Select(id => (int)id).ToList();
            // After an ad hoc send, the receiver may always answer with Reply, even when the
            // activity does not list it.
            if ((int?)routing?["routingActionId"] == AdHoc && !actions.Contains(Reply))
            {
                actions.Add(Reply);
            }

            var viewModel = TransactionViewModel(me, form, transaction);
            // The form's statuses are cleared because in a workflow the routing actions take their
            // place.
            viewModel["transactionStatusList"] = new JArray();
            var data = (JObject)viewModel["transactionData"];
            foreach (var field in Fields(form, (int)ControlType.RoutingHistory))
            {
                // Every routing history field shows the routing's history, or an empty list before
                // it starts.
                Cell(form, data, field)[(string)field["fieldId"]] = routing?["history"]?.DeepClone() ?? new JArray();
            }
            foreach (var field in Fields(form, (int)ControlType.Urgency))
            {
                var cell = Cell(form, data, field);
                // Urgency fields show the name of the routing's urgency, or nothing when it has
                // none.
                var urgency = state.Find("urgencies", "urgencyId", (long?)routing?["urgencyId"] ?? 0);
                cell[(string)field["fieldId"]] = urgency?["urgencyName"] ?? string.Empty;
            }
            foreach (var field in Fields(form, (int)ControlType.RoutingComments))
            {
                // Comment fields always start empty, so each action carries only its own comment.
                Cell(form, data, field)[(string)field["fieldId"]] = string.Empty;
            }

            // Attachment ids are read from the arrays in the routing attachment fields; values
            // that are not numbers or are not above 0 are skipped, so ["12", "x", 0] gives only
            // 12.
            var attachments = Fields(form, (int)ControlType.RoutingAttachments)
                .SelectMany(f => Cell(form, data, f)?[(string)f["fieldId"]] as JArray ?? new JArray())
                .Select(id => long.TryParse(id.ToString(), out var fileId) ? fileId : 0).Where(id => id > 0);

            return new JObject
            {
                ["routing"] = new JObject
                {
                    ["id"] = routing?["routingId"] ?? 0,
                    ["routingId"] = routing?["routingId"] ?? 0,
                    ["routingStatusId"] = routing == null ? 0 : 1,
                    ["processId"] = process["processId"],
                    ["transactionId"] = routing?["transactionId"] ?? 0,
                    ["activityId"] = activity["activityId"],
                    ["originatorId"] = routing?["originatorId"] ?? me["userId"],
                    ["originatorRoleId"] = routing?["originatorRoleId"] ?? 0,
                    ["routingActionId"] = routing?["routingActionId"] ?? 0,
                    ["urgencyId"] = routing?["urgencyId"] ?? 0,
                    ["adhocUserId"] = routing?["adhocUserId"] ?? 0,
                    ["documentDate"] = routing?["documentDate"] ?? DateTime.UtcNow,
                    ["routingAttachmentList"] = new JArray(attachments.Select((id, i) => new JObject
                    {
                        ["id"] = i + 1,
                        ["routingAttachmentId"] = i + 1,
                        ["routingId"] = routing?["routingId"] ?? 0,
                        ["fileStoreId"] = id,
                    })),
                    ["routingHistoryList"] = new JArray(),
                },
                ["isReview"] = (int?)routing?["routingActionId"] == AdHoc,
                ["nextActivityList"] = new JArray(activity["nextActivityIds"].Select(id => Activity(process, (long)id)).Where(a => a != null)
                    .Select(a => new JObject { ["id"] = a["activityId"], ["activityId"] = a["activityId"], ["activityName"] = a["activityName"], ["processId"] = process["processId"] })),
                ["activityActionTypeList"] = new JArray(Lookup("activityActionTypes", "activityActionTypeId", activity["activityActionTypeIds"]).Select(a => a.DeepClone())),
                ["routingActionList"] = new JArray(actions.Select(id => state.Find("routingActions", "routingActionId", id)).Where(a => a != null)
                    .Select(a => new JObject { ["id"] = a["routingActionId"], ["routingActionId"] = a["routingActionId"], ["routingActionName"] = a["routingActionName"] })),
                ["urgencyList"] = new JArray(state.List("urgencies").Select(u => u.DeepClone())),
                ["roleList"] = new JArray(Lookup("roles", "roleId", activity["roleIds"]).Select(r => r.DeepClone())),
                ["userList"] = new JArray(Lookup("users", "userId", routing?["assignedUserIds"]).Select(UserJson)),
                ["globalQueryParameters"] = GlobalParameters(me),
                ["transactionViewModel"] = viewModel,
                ["whenUpdated"] = routing?["whenUpdated"] ?? form["whenUpdated"],
            };
        }

        /// <summary>
        /// Only an open routing of the caller's tenant that is assigned to the caller can be
        /// opened; any other case gives the same 404.
        /// </summary>
        IResult RoutingViewModelAnswer(HttpContext c, long routingId)
        {
            var me = Me(c);
            var routing = TenantList("routings", me).FirstOrDefault(r => (long)r["routingId"] == routingId);
            if (routing == null || (string)routing["status"] != "open" || !IsAssigned(routing, me))
            {
                return Error(c, 404, $"Routing {routingId} is not waiting for you.");
            }
            return Wrap(c, RoutingViewModel(c, TenantProcess(me, (long)routing["processId"]), routing));
        }

        /// <summary>POST api/v2/Routing: starts a routing of the process and moves it to the chosen next activity.</summary>
        IResult StartRouting(HttpContext c, JObject body)
        {
            var me = Me(c);
            var process = TenantProcess(me, (long?)Get(body, "ProcessId") ?? 0);
            if (process == null)
            {
                return Error(c, 404, $"Process {Get(body, "ProcessId")} not found.");
            }
            var start = StartActivity(process);
            var action = (int?)Get(body, "RoutingActionId") ?? 0;
            // Start is what the app sends once an activity is picked from several next ones.
            if (!start["routingActionIds"].Any(id => (int)id == action) && action != Start)
            {
                return Error(c, 400, $"Action {action} is not available at {start["activityName"]}.");
            }
            var form = TenantForm(me, (long)process["formId"]);
            // The workflow's transaction is made first and set to the Workflow status.
            var transaction = NewTransaction(me, form, (long)process["processId"]);
            transaction["transactionStatusId"] = WorkflowStatus;
            var routing = new JObject
            {
                ["routingId"] = state.NextId("routings", "routingId"),
                ["tenantId"] = me["tenantId"],
                ["processId"] = process["processId"],
                ["transactionId"] = transaction["transactionId"],
                ["activityId"] = start["activityId"],
                ["originatorId"] = me["userId"],
                ["originatorRoleId"] = (int?)Get(body, "RoleId") ?? 0,
                ["status"] = "open",
                ["assignedUserIds"] = new JArray(me["userId"]),
                ["trail"] = new JArray(start["activityId"]),
                ["history"] = new JArray(),
                ["documentDate"] = DateTime.UtcNow,
            };
            // When Act refuses, the new transaction is taken back out and the routing is never
            // stored, so no half-started workflow is left behind.
            var error = Act(c, process, form, routing, transaction, body, action);
            if (error != null)
            {
                state.Array("transactions").Remove(transaction);
                return error;
            }
            state.Array("routings").Add(routing);
            return Wrap(c, (long)routing["routingId"]);
        }

        /// <summary>PUT api/v2/Routing: an action on a routing that waits for the user.</summary>
        IResult ActOnRouting(HttpContext c, JObject body)
        {
            var me = Me(c);
            var routingId = (long?)Get(body, "RoutingId") ?? 0;
            var routing = TenantList("routings", me).FirstOrDefault(r => (long)r["routingId"] == routingId);
            if (routing == null || (string)routing["status"] != "open" || !IsAssigned(routing, me))
            {
                return Error(c, 404, $"Routing {routingId} is not waiting for you.");
            }
            var process = TenantProcess(me, (long)routing["processId"]);
            var activity = Activity(process, (long)routing["activityId"]);
            var action = (int?)Get(body, "RoutingActionId") ?? 0;
            // Allowed are the activity's own actions, Reply when the last action was AdHoc, and
            // Start when the activity leads to more than one next activity.
            var allowed = activity["routingActionIds"].Any(id => (int)id == action) || (action == Reply && (int)routing["routingActionId"] == AdHoc)
                || (action == Start && activity["nextActivityIds"].Count() > 1);
            if (!allowed)
            {
                return Error(c, 400, $"Action {action} is not available at {activity["activityName"]}.");
            }
            var transaction = TenantTransaction(me, (long)routing["transactionId"]);
            // Act gives null on success, in which case the answer is the routing id.
            return Act(c, process, TenantForm(me, (long)process["formId"]), routing, transaction, body, action) ?? Wrap(c, routingId);
        }

        /// <summary>
        /// Stores the data sent with an action, writes the history line and moves the routing on:
        /// Approve/Start to the chosen (else the first) next activity's users, or completes it at the
        /// last activity; Back to the activity before; ReturnToOriginator to the start; Hold keeps it
        /// with the user; AdHoc, ReAllocate and Reassign give it to the picked user; Reply returns it to
        /// who sent it ad hoc; Discard and End close it. The users it reaches get "routing".
        /// </summary>
        IResult Act(HttpContext c, JObject process, JObject form, JObject routing, JObject transaction, JObject body, int action)
        {
            var me = Me(c);
            var activity = Activity(process, (long)routing["activityId"]);
            // The data comes nested as TransactionData.TransactionData in the body; when it is
            // missing an empty object stands in, so nothing is stored.
            var data = Get(Get(body, "TransactionData"), "TransactionData") as JObject ?? new JObject();
            // The first comment field holding more than white space gives the comment.
            var comment = Fields(form, (int)ControlType.RoutingComments).Select(f => Cell(form, data, f)?[(string)f["fieldId"]]?.ToString()).FirstOrDefault(s => !string.IsNullOrWhiteSpace(s));
            // The first urgency field holding a positive whole number gives the urgency.
            var urgency = Fields(form, (int)ControlType.Urgency)
                .Select(f => long.TryParse(Cell(form, data, f)?[(string)f["fieldId"]]?.ToString(), out var id) && id > 0 ? id : (long?)null)
                .FirstOrDefault(u => u != null);
            // The role the caller acts in, used only for the history line.
            var role = state.Find("roles", "roleId", (long?)Get(body, "RoleId") ?? 0);

            JObject target = null;
            long[] assigned;
            switch (action)
            {
                case Approve:
                case Start:
                case Resubmit:
                    // A chosen activity must follow the current one: with next activities [4, 6],
                    // choosing 0 goes to 4, choosing 6 goes to 6 and choosing 5 gives 400.
                    var next = activity["nextActivityIds"].Select(id => (long)id).ToList();
                    var chosen = (long?)Get(body, "ActivityId") ?? 0;
                    if (chosen > 0 && !next.Contains(chosen))
                    {
                        return Error(c, 400, $"Activity {chosen} does not follow {activity["activityName"]}.");
                    }
                    // At an activity with no next ones both target and assigned stay null, which
                    // completes the routing below.
                    target = next.Count == 0 ? null : Activity(process, chosen > 0 ? chosen : next[0]);
                    assigned = target == null ? null : ActivityUsers(process, target, routing);
                    // A next activity that nobody in the tenant can take is refused instead of
                    // leaving the routing with no one.
                    if (target != null && assigned.Length == 0)
                    {
                        return Error(c, 400, $"Nobody holds a role of {target["activityName"]}.");
                    }
                    break;
                case Back:
                case ResubmitToPrevious:
                    // The trail lists the activities passed; Back drops the current one and moves
                    // to the one before, which is added again below.
                    var trail = (JArray)routing["trail"];
                    if (trail.Count > 1)
                    {
                        trail.RemoveAt(trail.Count - 1);
                    }
                    target = Activity(process, (long)trail.Last);
                    // With trail [1, 3, 5] at 5, the target is 3 and the trail becomes [1, 3];
                    // with only [1], the target is 1 and the trail stays [1].
                    trail.RemoveAt(trail.Count - 1);
                    assigned = ActivityUsers(process, target, routing);
                    break;
                case ReturnToOriginator:
                    ((JArray)routing["trail"]).Clear();
                    target = StartActivity(process);
                    assigned = new[] { (long)routing["originatorId"] };
                    break;
                case AdHoc:
                case ReAllocate:
                case Reassign:
                    // The picked user must be another user of the caller's tenant; the activity is
                    // not changed.
                    var adhocUserId = (long?)Get(body, "AdhocUserId") ?? 0;
                    if (!TenantUsers(me).Any(u => (long)u["userId"] == adhocUserId) || adhocUserId == (long)me["userId"])
                    {
                        return Error(c, 400, $"User {adhocUserId} cannot be given this routing.");
                    }
                    assigned = new[] { adhocUserId };
                    routing["adhocUserId"] = adhocUserId;
                    // Who sent it is kept so that a Reply returns it to them.
                    routing["adhocFromUserId"] = me["userId"];
                    break;
                case Reply:
                    // A Reply goes back to whoever sent it ad hoc, else to the originator.
                    assigned = new[] { (long?)routing["adhocFromUserId"] ?? (long)routing["originatorId"] };
                    break;
                case Discard:
                case End:
                    // A null assignment closes the routing below.
                    assigned = null;
                    break;
                default:
                    // Hold, and any other action, leaves the routing with the caller at the same
                    // activity.
                    assigned = new[] { (long)me["userId"] };
                    break;
            }

            var now = DateTime.UtcNow;
            var history = (JArray)routing["history"];
            // History lines are numbered 1, 2, 3 in order; the urgency is this action's, else the
            // routing's, else 1, and a comment is stored as a small JSON object with empty css and
            // the comment as html.
            history.Add(new JObject
            {
                ["routingHistoryId"] = history.Count + 1,
                ["activity"] = activity["activityName"],
                ["urgencyIndicator"] = urgency ?? (long?)routing["urgencyId"] ?? 1,
                ["user"] = FullName(me),
                ["role"] = role?["roleName"],
                ["action"] = state.Find("routingActions", "routingActionId", action)?["routingActionName"],
                ["comment"] = comment == null ? null : new JObject { ["css"] = string.Empty, ["html"] = comment }.ToString(Formatting.None),
                ["device"] = "App",
                ["hasAttachment"] = 0,
                ["whenUpdated"] = now,
            });
            foreach (var field in Fields(form, (int)ControlType.RoutingHistory))
            {
                // The history that RoutingViewModel put into the routing history fields is taken
                // out so it is not stored with the transaction's data.
                Cell(form, data, field)?.Remove((string)field["fieldId"]);
            }
            Store(transaction, data);
            transaction["whenUpdated"] = now;
            transaction["whoUpdated"] = me["userId"];
            // The last action is kept because Reply and isReview depend on whether it was AdHoc.
            routing["routingActionId"] = action;
            routing["whenUpdated"] = now;
            if (urgency != null)
            {
                routing["urgencyId"] = urgency;
            }

            if (assigned == null)
            {
                // Discard closes the routing as discarded and deletes its transaction; End, or
                // approving at the last activity, completes it and finalizes the transaction;
                // nobody is notified.
                routing["status"] = action == Discard ? "discarded" : "complete";
                routing["assignedUserIds"] = new JArray();
                transaction["transactionStatusId"] = action == Discard ? DeletedStatus : FinalizedStatus;
                return null;
            }
            if (target != null)
            {
                // Only actions that move the routing change its activity and extend the trail.
                routing["activityId"] = target["activityId"];
                ((JArray)routing["trail"]).Add(target["activityId"]);
            }
            routing["assignedUserIds"] = new JArray(assigned);
            // The names of the users it now goes to, skipping ids with no user record.
            var names = assigned.Select(id => state.Find("users", "userId", id)).Where(u => u != null).Select(FullName).ToArray();
            // Each assigned user is sent "routing" with the caller's id, the document number, the
            // name of the activity where the routing now stands, and who received it.
            Notify("routing", assigned, new SignalRNotification
            {
                UserId = (int)me["userId"],
                DocumentNumber = DocumentNumber(form, transaction),
                Activity = (string)Activity(process, (long)routing["activityId"])["activityName"],
                Users = names,
            });
            return null;
        }

        /// <summary>Who an activity goes to: the originator at the start activity, else every user of the tenant holding one of its roles.</summary>
        long[] ActivityUsers(JObject process, JObject activity, JObject routing)
        {
            // The start activity always goes back to the originator alone, whatever roles they
            // hold, so Back to the start returns the routing to who began it.
            if ((long)activity["activityId"] == (long)process["startActivityId"])
            {
                return new[] { (long)routing["originatorId"] };
            }
            // Other activities go to every user of the routing's tenant holding one of the
            // activity's roles, which may be nobody.
            return state.List("users")
                .Where(u => (int)u["tenantId"] == (int)routing["tenantId"] && HasRole(u, activity["roleIds"]))
                .Select(u => (long)u["userId"]).ToArray();
        }

        #endregion
    }
}
