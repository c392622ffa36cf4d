using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Xunit;

namespace TaltaVel.Tests
{
    [Collection("app")]
    public class AuthAndUserTests
    {
        private readonly TestApp app;

        public AuthAndUserTests(TestApp app)
        {
            this.app = app;
        }

        [Fact]
        public async Task PasswordLoginGivesTokenOnlyForTheRightPassword()
        {
            var (id, token) = await app.NewUser();
            var user = await app.Client(token).Send(HttpMethod.Get, "/users/me/regular");
            Assert.Equal(id, user.GetProperty("id").GetString());
            Assert.Equal(401, await app.Client().Status(HttpMethod.Post, "/auth/user", new { username = user.GetProperty("email").GetString(), password = "wrong" }));
            Assert.Equal(401, await app.Client("not-a-token").Status(HttpMethod.Get, "/users/me"));
        }

        [Fact]
        public async Task DevUserLogsInOnlyInDevelopment()
        {
            await app.Client().Send(HttpMethod.Post, "/users", new { email = "devuser@devmail.example", password = "<dev-user-password>" });
            Assert.Equal(200, await app.Client().Status(HttpMethod.Post, "/auth/devuser"));
            var production = app.WithWebHostBuilder(b => b.UseEnvironment("Production"));
            Assert.Equal(404, await production.CreateClient().Status(HttpMethod.Post, "/auth/devuser"));
        }

        [Fact]
        public async Task MobileCodeIsTextedAndLogsInOnce()
        {
            var mobile = "+47" + Random.Shared.Next(10000000, 99999999);
            var (id, _) = await app.NewUser(mobileNumber: mobile);
            await app.Client().Send(HttpMethod.Post, "/auth/otp/mobile", new { mobileNumber = mobile });
            var code = int.Parse(app.Printed($"to {mobile}: Your code is ").Split(' ').Last());
            Assert.Equal(401, await app.Client().Status(HttpMethod.Post, "/auth/bymobile", new { mobileNumber = mobile, otp = code == 999999 ? 100000 : code + 1 }));
            var token = await app.Client().Send(HttpMethod.Post, "/auth/bymobile", new { mobileNumber = mobile, otp = code });
            Assert.Equal(id, token.GetProperty("userId").GetString());
            Assert.Equal(401, await app.Client().Status(HttpMethod.Post, "/auth/bymobile", new { mobileNumber = mobile, otp = code }));

            await app.Client().Send(HttpMethod.Post, "/auth/otp/mobile", new { mobileNumber = "+4700000000" });
            Assert.Null(app.Printed("to +4700000000", 500));
        }

        [Fact]
        public async Task UsersAreRegisteredReadAndUpdated()
        {
            var client = app.Client();
            var registered = await client.Send(HttpMethod.Post, "/users", new { name = "Eve", email = "eve@example.com", password = "secret", isSuperUser = true });
            Assert.False(registered.GetProperty("isSuperUser").GetBoolean());
            Assert.NotEqual("secret", registered.GetProperty("password").GetString());
            var eve = registered.GetProperty("id").GetString();

            var (plainId, plain) = await app.NewUser();
            var (_, super) = await app.NewUser(superUser: true);
            Assert.Equal(403, await app.Client(plain).Status(HttpMethod.Get, $"/users/{eve}"));
            Assert.Equal(403, await app.Client(plain).Status(HttpMethod.Patch, $"/users/{eve}/isSuperUser", new { value = true }));
            Assert.Contains(eve, (await app.Client(plain).Send(HttpMethod.Get, "/users")).EnumerateArray().Select(u => u.GetProperty("id").GetString()));
            Assert.True((await app.Client(super).Send(HttpMethod.Patch, $"/users/{eve}/isSuperUser", new { value = true })).GetProperty("isSuperUser").GetBoolean());
            Assert.True((await app.Client(super).Send(HttpMethod.Get, $"/users/{eve}")).GetProperty("isSuperUser").GetBoolean());

            var updated = await app.Client(plain).Send(HttpMethod.Put, "/users", new { id = plainId, name = "Renamed", email = "renamed@example.com", mobileNumber = "+4712345678" });
            Assert.Equal("Renamed", updated.GetProperty("name").GetString());
            await app.Client().Send(HttpMethod.Post, "/auth/user", new { username = "renamed@example.com", password = "secret" });

            var company = (await app.Client(super).Send(HttpMethod.Post, "/companies", new { name = "Rights AS" })).GetProperty("id").GetString();
            await app.Client(super).Send(HttpMethod.Post, $"/companies/{company}/users", new { userId = plainId });
            await app.Client(super).Send(HttpMethod.Post, $"/companies/{company}/pickupUserRights", new { userId = plainId, hasRights = true });
            var me = await app.Client(plain).Send(HttpMethod.Get, "/users/me");
            Assert.Equal(("Renamed", true, false), (me.GetProperty("name").GetString(), me.GetProperty("isPickupUser").GetBoolean(), me.GetProperty("isAdmin").GetBoolean()));
            Assert.Equal(company, (await app.Client(super).Send(HttpMethod.Get, $"/users/{plainId}/companies"))[0].GetProperty("companyId").GetString());
        }

        [Fact]
        public async Task RefusedMessageIsLoggedAndAnswers500()
        {
            var mobile = "+47" + Random.Shared.Next(10000000, 99999999);
            await app.NewUser(mobileNumber: mobile);
            var log = new LogCapture();
            var wrongKey = app.WithWebHostBuilder(b => b.UseSetting("Brevo:SMS:ApiKey", "wrong").ConfigureServices(s => s.AddSingleton<ILoggerProvider>(log)));
            Assert.Equal(500, await wrongKey.CreateClient().Status(HttpMethod.Post, "/auth/otp/mobile", new { mobileNumber = mobile }));
            Assert.Contains(log.Lines, l => l.Contains("Request Path /auth/otp/mobile") && l.Contains("SendSMS failed"));
            Assert.Contains("/Orders/{orderId}/pickupStatus", (await app.Client().Send(HttpMethod.Get, "/swagger/v1/swagger.json")).GetProperty("paths").ToString());
        }

        // Keeps what is logged under the category of Program, where the API's exception handler logs.
        private class LogCapture : ILoggerProvider, ILogger
        {
            public readonly List<string> Lines = new();
            public ILogger CreateLogger(string categoryName) => categoryName == "Program" ? this : Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance;
            public IDisposable BeginScope<TState>(TState state) => null;
            public bool IsEnabled(LogLevel logLevel) => true;
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) => Lines.Add(formatter(state, exception));
            public void Dispose() { }
        }
    }
}
