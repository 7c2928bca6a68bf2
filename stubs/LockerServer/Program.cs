// Stand-in for the locker server: the REST back end the DayLocker app calls (JOBS.md 2.3).
// An ASP.NET Core minimal API bound only to what --urls says, with its data in memory, seeded from
// seed.json next to the program (or --seed FILE). Paths are under /api/ as the app builds them;
// GET /test/state shows the in-memory state. Each request is logged as "METHOD path -> status".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using LockerServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);

var seedPath = builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
var store = Store.Load(seedPath);
Console.WriteLine($"Seed {seedPath}: {store.Users.Count} users, {store.Reservations.Count} reservations, {store.Packages.Count} packages");

var app = builder.Build();

// Log every request; fold "//" (the app asks for mobileappsettings/type//32) before routing.
app.Use(async (ctx, next) =>
{
    var shown = ctx.Request.Path.Value + ctx.Request.QueryString;
    var path = ctx.Request.Path.Value ?? "";
    while (path.Contains("//")) path = path.Replace("//", "/");
    ctx.Request.Path = path;
    await next();
    Console.WriteLine($"{ctx.Request.Method} {shown} -> {ctx.Response.StatusCode}");
});
app.UseRouting();

var api = app.MapGroup("/api");

// ---- helpers ----

IResult Json(object value, int status = 200) =>
    Results.Content(JsonConvert.SerializeObject(value), "application/json", Encoding.UTF8, status);

IResult Status(int status) => Results.StatusCode(status);

async Task<JObject> Body(HttpRequest request)
{
    using var reader = new StreamReader(request.Body);
    var text = await reader.ReadToEndAsync();
    if (string.IsNullOrWhiteSpace(text)) return new JObject();
    try { return JsonConvert.DeserializeObject<JToken>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) as JObject; }
    catch (JsonException) { return null; }
}

string Str(JObject body, string name)
{
    var token = body?.GetValue(name, StringComparison.OrdinalIgnoreCase);
    return token == null || token.Type == JTokenType.Null ? null : token.ToString();
}

UserRec FindUser(string email) =>
    string.IsNullOrWhiteSpace(email) ? null
        : store.Users.FirstOrDefault(u => string.Equals(u.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));

string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

string NewCode() => RandomNumberGenerator.GetInt32(100000, 1000000).ToString(CultureInfo.InvariantCulture);

string StartSession(UserRec user)
{
    var token = NewToken();
    store.Sessions[token] = new Session { Token = token, UserId = user.Id, IssuedUtc = DateTime.UtcNow };
    return token;
}

Session CurrentSession(HttpContext ctx)
{
    var header = ctx.Request.Headers.Authorization.ToString();
    if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return null;
    var token = header.Substring(7).Trim();
    return store.Sessions.TryGetValue(token, out var s) && !s.Revoked ? s : null;
}

// Runs f for the signed-in caller under the store lock; 401 for a missing, unknown or revoked token.
IResult Authed(HttpContext ctx, Func<UserRec, IResult> f)
{
    lock (store)
    {
        var session = CurrentSession(ctx);
        var user = session == null ? null : store.Users.FirstOrDefault(u => u.Id == session.UserId);
        return user == null ? Status(401) : f(user);
    }
}

JObject Without(object record, params string[] names)
{
    var o = JObject.FromObject(record);
    foreach (var n in names) o.Remove(n);
    return o;
}

JObject PackageJson(PackageRec p) => Without(p, "UserId", "Transactions");

JObject ReservationJson(ReservationRec r) => Without(r, "UserId");

bool? ParseBool(string s) => bool.TryParse(s, out var b) ? b : null;

DateTime? ParseDate(string s) =>
    DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d : null;

// ---- authentication and accounts ----

api.MapPost("auth/login", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    if (body == null) return Status(400);
    lock (store)
    {
        var user = FindUser(Str(body, "email"));
        if (user == null || user.Password != Str(body, "password")) return Status(401);
        var token = StartSession(user);
        // The organisation sign-in (AuthenticationService.Authenticate, which also sends the
        // systemName) reads the token as an OAuthToken object; Login reads a "Bearer" string.
        if (body["systemName"] != null)
            return Json(new { Token = new { AccessToken = token, Expires = DateTime.UtcNow.AddDays(1), IsActuallyValid = true } });
        return Json(new { Token = "Bearer " + token });
    }
});

api.MapPost("auth/logout", (HttpContext ctx) =>
{
    lock (store)
    {
        var session = CurrentSession(ctx);
        if (session == null) return Status(401);
        session.Revoked = true;
        return Status(200);
    }
});

// Credentials check before the organisation sign-in (ValidateAccount): no session is started.
api.MapPost("accounts/presignin", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    if (body == null) return Status(400);
    lock (store)
    {
        var user = FindUser(Str(body, "email"));
        if (user == null || user.Password != Str(body, "password")) return Status(401);
        return Json(new { });
    }
});

api.MapPost("registrations/validateemail", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    var email = Str(body, "email")?.Trim();
    if (string.IsNullOrEmpty(email) || !email.Contains('@')) return Status(400);
    lock (store)
    {
        if (FindUser(email) != null) return Status(409);
        var code = NewCode();
        store.SignUpCodes[email] = code;
        Console.WriteLine($"[mail] sign-up verification code for {email}: {code}");
        return Status(200);
    }
});

api.MapPost("registrations/verify-key", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    lock (store)
    {
        var email = Str(body, "email")?.Trim() ?? "";
        return store.SignUpCodes.TryGetValue(email, out var code) && code == Str(body, "verificationCode")
            ? Json(new { }) : Status(400);
    }
});

api.MapPost("registrations/register", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    lock (store)
    {
        var email = Str(body, "email")?.Trim() ?? "";
        if (FindUser(email) != null) return Status(409);
        var password = Str(body, "newPassword");
        if (!store.SignUpCodes.TryGetValue(email, out var code) || code != Str(body, "verificationCode")
            || string.IsNullOrEmpty(password) || ParseBool(Str(body, "confirmTerms")) != true)
            return Status(400);
        var id = Guid.TryParse(Str(body, "userId"), out var g) && g != Guid.Empty ? g : Guid.NewGuid();
        store.Users.Add(new UserRec
        {
            Id = id, Email = email, Password = password, Name = email.Split('@')[0],
            PushNotifications = true, EmailNotifications = true, SmsNotifications = null,
            LockerAccessCode = NewCode(),
        });
        store.SignUpCodes.Remove(email);
        return Status(200);
    }
});

api.MapPost("accounts/validateemail", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    lock (store)
    {
        var user = FindUser(Str(body, "email"));
        if (user == null) return Status(404);
        var code = NewCode();
        store.ResetCodes[user.Email] = code;
        Console.WriteLine($"[mail] password reset code for {user.Email}: {code}");
        return Status(200);
    }
});

api.MapPost("accounts/verify-key", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    lock (store)
    {
        var user = FindUser(Str(body, "email"));
        return user != null && store.ResetCodes.TryGetValue(user.Email, out var code) && code == Str(body, "verificationCode")
            ? Json(new { }) : Status(400);
    }
});

api.MapPost("accounts/reset-password", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    lock (store)
    {
        var user = FindUser(Str(body, "email"));
        var password = Str(body, "newPassword");
        if (user == null || string.IsNullOrEmpty(password)
            || !store.ResetCodes.TryGetValue(user.Email, out var code) || code != Str(body, "verificationCode"))
            return Status(400);
        user.Password = password;
        store.ResetCodes.Remove(user.Email);
        return Status(200);
    }
});

api.MapPost("accounts/change-password", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    return Authed(ctx, user =>
    {
        var newPassword = Str(body, "newPassword");
        if (body == null || user.Password != Str(body, "currentPassword")
            || string.IsNullOrEmpty(newPassword) || newPassword != Str(body, "retypeNewPassword"))
            return Status(400);
        user.Password = newPassword;
        return Status(200);
    });
});

// ---- profile ----

api.MapGet("auth/getprofile", (HttpContext ctx) => Authed(ctx, user => Json(new
{
    Data = new
    {
        user.Name,
        user.PushNotifications,
        user.EmailNotifications,
        user.SmsNotifications,
        user.ResidentProfiles,
        user.LockerAccessCode,
    }
})));

IResult SetFlag(HttpContext ctx, string value, Action<UserRec, bool> set) => Authed(ctx, user =>
{
    var flag = ParseBool(value);
    if (flag == null) return Status(400);
    set(user, flag.Value);
    return Status(200);
});

api.MapPut("profile/pushnotification/{value}", (HttpContext ctx, string value) =>
    SetFlag(ctx, value, (u, b) => u.PushNotifications = b));
api.MapPut("profile/emailnotification/{value}", (HttpContext ctx, string value) =>
    SetFlag(ctx, value, (u, b) => u.EmailNotifications = b));
api.MapPut("profile/smsnotification/{value}", (HttpContext ctx, string value) =>
    SetFlag(ctx, value, (u, b) => u.SmsNotifications = b));

api.MapPut("profile/resident/{residentId}/outoftown/{value}", (HttpContext ctx, string residentId, string value) => Authed(ctx, user =>
{
    var flag = ParseBool(value);
    if (flag == null || !Guid.TryParse(residentId, out var id)) return Status(400);
    var profile = user.ResidentProfiles.FirstOrDefault(p => p.ResidentId == id);
    if (profile == null) return Status(404);
    profile.OutOfTown = flag.Value;
    return Status(200);
}));

// ---- lockers ----

api.MapGet("locker/reservations", (HttpContext ctx) => Authed(ctx, user =>
    Json(store.Reservations.Where(r => r.UserId == user.Id).OrderBy(r => r.KioskName).ThenBy(r => r.LockerNumber).Select(ReservationJson))));

// Two bodies: a package {lockerNumber, packageId, majorNumb, minorNumb} (LockerService.RemoteOpen)
// or a reservation {kioskId, beaconNumber:"major-minor", lockerNumber} (RemoteOpenReservationLocker).
api.MapPost("locker/open", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    return Authed(ctx, user =>
    {
        if (body == null) return Status(400);
        var lockerNumber = Str(body, "lockerNumber");
        var now = DateTime.UtcNow;
        if (Str(body, "packageId") is string packageText)
        {
            if (!Guid.TryParse(packageText, out var packageId)) return Status(400);
            var p = store.Packages.FirstOrDefault(x => x.Id == packageId && x.UserId == user.Id);
            if (p == null || !string.Equals(p.LockerNumber, lockerNumber, StringComparison.OrdinalIgnoreCase)) return Status(404);
            var readyForPickup = p.IsInLockerBank && (p.PackageTransactionStatusTypeGroupId == 1 || p.PackageTransactionStatusTypeGroupId == 3);
            if (!readyForPickup || !p.CanOpenLockerRemotely) return Status(403);
            if (Str(body, "majorNumb") != p.BeaconDeviceMajor || Str(body, "minorNumb") != p.BeaconDeviceMinor) return Status(403);
            p.PackageTransactionStatusTypeGroupId = 2;
            p.Status = "Collected";
            p.IsInLockerBank = false;
            p.CollectionTimeUtc = now;
            p.Transactions.Add(new TransactionRec
            {
                Id = Guid.NewGuid(), TransactionDate = now, Status = "Collected", LockerBankName = p.LockerBankName,
                Description = $"Collected from locker {p.LockerNumber} (opened from the app)", UserName = user.Name, TimeZoneId = p.TimeZoneId,
            });
            Console.WriteLine($"[locker] {p.LockerBankName} locker {p.LockerNumber} opened for package {p.TrackingNumber} ({user.Email})");
            return Status(200);
        }
        var kioskId = Str(body, "kioskId");
        if (kioskId == null || lockerNumber == null) return Status(400);
        var r = store.Reservations.FirstOrDefault(x => x.UserId == user.Id && x.KioskId == kioskId
            && string.Equals(x.LockerNumber, lockerNumber, StringComparison.OrdinalIgnoreCase));
        if (r == null) return Status(404);
        if (Str(body, "beaconNumber") != r.BroadcastId) return Status(403);
        if (now < r.StartDate || (r.ExpiryDate != null && now > r.ExpiryDate)) return Status(403);
        r.LastAccessed = now;
        Console.WriteLine($"[locker] {r.KioskName} locker {r.LockerNumber} opened for reservation ({user.Email})");
        return Status(200);
    });
});

// ---- packages ----

IResult ActivePackages(HttpContext ctx) => Authed(ctx, user =>
    Json(store.Packages.Where(p => p.UserId == user.Id && !p.IsArchived).OrderByDescending(p => p.DropOffTimeUtc).Select(PackageJson)));
api.MapGet("packages", ActivePackages);
api.MapGet("packages/active", ActivePackages);

api.MapGet("packages/archived", (HttpContext ctx) => Authed(ctx, user =>
{
    var q = ctx.Request.Query;
    var tracking = q["trackingNumber"].ToString();
    var courier = q["courier"].ToString();
    var from = ParseDate(q["fromDateUtc"]);
    var to = ParseDate(q["toDateUtc"]);
    var groups = new List<int>();
    if (ParseBool(q["isCollected"]) ?? true) groups.Add(2);
    if (ParseBool(q["isFlagged"]) ?? true) groups.Add(4);
    if (ParseBool(q["isRecovered"]) ?? true) groups.Add(6);
    var items = store.Packages.Where(p => p.UserId == user.Id && groups.Contains(p.PackageTransactionStatusTypeGroupId)
        && (tracking == "" || (p.TrackingNumber ?? "").Contains(tracking, StringComparison.OrdinalIgnoreCase))
        && (courier == "" || (p.CourierName ?? "").Contains(courier, StringComparison.OrdinalIgnoreCase))
        && (from == null || p.DropOffTimeUtc >= from)
        && (to == null || p.DropOffTimeUtc <= to));
    var descending = q["sortDirection"].ToString() != "0";
    items = q["sortColumn"].ToString().Equals("TrackingNumber", StringComparison.OrdinalIgnoreCase)
        ? (descending ? items.OrderByDescending(p => p.TrackingNumber) : items.OrderBy(p => p.TrackingNumber))
        : (descending ? items.OrderByDescending(p => p.DropOffTimeUtc) : items.OrderBy(p => p.DropOffTimeUtc));
    var page = int.TryParse(q["page"], out var pg) && pg > 0 ? pg : 1;
    var pageSize = int.TryParse(q["pageSize"], out var ps) && ps > 0 ? ps : 25;
    return Json(items.Skip((page - 1) * pageSize).Take(pageSize).Select(PackageJson));
}));

api.MapGet("packages/gethistory/{packageId}", (HttpContext ctx, string packageId) => Authed(ctx, user =>
{
    var p = Guid.TryParse(packageId, out var id) ? store.Packages.FirstOrDefault(x => x.Id == id && x.UserId == user.Id) : null;
    return p == null ? Status(404) : Json(p.Transactions.OrderByDescending(t => t.TransactionDate));
}));

api.MapGet("packages/{packageId}", (HttpContext ctx, string packageId) => Authed(ctx, user =>
{
    var p = Guid.TryParse(packageId, out var id) ? store.Packages.FirstOrDefault(x => x.Id == id && x.UserId == user.Id) : null;
    return p == null ? Status(404) : Json(PackageJson(p));
}));

// ---- content (help 33, terms 32, contact 34, logo 36, theme 37, menu 38, font 39) ----

api.MapGet("mobileappsettings/type/{type}", (HttpContext ctx, string type) => Authed(ctx, user =>
    store.Contents.TryGetValue(type, out var text) ? Json(text) : Status(404)));

// ---- push registrations ----

api.MapPost("pushnotificationregistrations/register", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    return Authed(ctx, user =>
    {
        var deviceToken = Str(body, "deviceToken");
        if (string.IsNullOrEmpty(deviceToken)) return Status(400);
        var id = Str(body, "pushRegistrationId");
        // One registration per device token: a re-registration replaces the earlier one.
        store.PushRegistrations.RemoveAll(x => x.DeviceToken == deviceToken || (!string.IsNullOrEmpty(id) && x.RegistrationId == id && x.UserId == user.Id));
        var registration = new PushRegistration
        {
            RegistrationId = string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id,
            UserId = user.Id, Platform = Str(body, "platform"), DeviceToken = deviceToken, RegisteredUtc = DateTime.UtcNow,
        };
        store.PushRegistrations.Add(registration);
        return Json(registration.RegistrationId);
    });
});

api.MapPost("pushnotificationregistrations/deregister", async (HttpContext ctx) =>
{
    var body = await Body(ctx.Request);
    return Authed(ctx, user =>
    {
        var id = Str(body, "pushRegistrationId");
        var deviceToken = Str(body, "deviceToken");
        var removed = store.PushRegistrations.RemoveAll(x => x.UserId == user.Id
            && ((!string.IsNullOrEmpty(id) && x.RegistrationId == id) || (!string.IsNullOrEmpty(deviceToken) && x.DeviceToken == deviceToken)));
        return Status(removed > 0 ? 200 : 404);
    });
});

// ---- read-only view of the state, for tests and runs ----

app.MapGet("/test/state", () =>
{
    lock (store)
    {
        var email = store.Users.ToDictionary(u => u.Id, u => u.Email);
        string EmailOf(Guid id) => email.TryGetValue(id, out var e) ? e : id.ToString();
        return Json(new
        {
            Users = store.Users.Select(u => new
            {
                u.Id, u.Email, u.Password, u.Name, u.PushNotifications, u.EmailNotifications, u.SmsNotifications,
                u.LockerAccessCode, u.ResidentProfiles,
            }),
            Sessions = store.Sessions.Values.Select(s => new { s.Token, User = EmailOf(s.UserId), s.IssuedUtc, s.Revoked }),
            PushRegistrations = store.PushRegistrations.Select(x => new { x.RegistrationId, User = EmailOf(x.UserId), x.Platform, x.DeviceToken, x.RegisteredUtc }),
            Reservations = store.Reservations.Select(r => new { User = EmailOf(r.UserId), r.KioskId, r.KioskName, r.LockerNumber, r.BroadcastId, r.StartDate, r.ExpiryDate, r.LastAccessed }),
            Packages = store.Packages.Select(p => new
            {
                p.Id, User = EmailOf(p.UserId), p.TrackingNumber, p.Status, p.PackageTransactionStatusTypeGroupId,
                p.IsInLockerBank, p.IsInMailroom, p.LockerNumber, p.CollectionTimeUtc, Transactions = p.Transactions.Count,
            }),
            store.SignUpCodes,
            store.ResetCodes,
        });
    }
});

app.Run();
