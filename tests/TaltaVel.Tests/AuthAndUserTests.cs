/*
 * Integration tests against the shared TestApp of the app collection. They drive the HTTP API for
 * password and development logins, SMS one-time codes, user registration and rights, and failure
 * logging. Every test in the collection shares one app and its data, so each test makes its own
 * users and random mobile numbers. A failing SMS key is tried on a separate host copy so the
 * shared app keeps its setting.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace TaltaVel.Tests
{
    [Collection("app")]
    public class AuthAndUserTests(TestApp app)
    {
        [Fact]
        public async Task PasswordLoginGivesTokenOnlyForTheRightPassword()
        {
            var (id, user) = await app.NewUser();
            // The user client must resolve to the same id that NewUser returned.
            var me = await user.Send(Get, "/users/me/regular");
            Assert.Equal(id, me.Get("id"));
            // A wrong password for an existing email is refused with 401, and so is a client given
            // a string that is not a token.
            Assert.Equal(401, await app.Client().Status(Post, "/auth/user", new { username = me.Get("email"), password = "wrong" }));
            Assert.Equal(401, await app.Client("not-a-token").Status(Get, "/users/me"));
        }

        [Fact]
        public async Task DevUserLogsInOnlyInDevelopment()
        {
            // The dev account is registered first. The test then expects 200 from the shared app
            // and 404 from a copy whose environment is Production.
            await app.Client().Send(Post, "/users", new { email = "devuser@devmail.example", password = "<dev-user-password>" });
            Assert.Equal(200, await app.Client().Status(Post, "/auth/devuser"));
            Assert.Equal(404, await app.WithWebHostBuilder(b => b.UseEnvironment("Production")).CreateClient().Status(Post, "/auth/devuser"));
        }

        [Fact]
        public async Task MobileCodeIsTextedAndLogsInOnce()
        {
            // A fresh mobile number keeps this test's code apart from other tests' texts.
            var mobile = TestApp.NewMobile();
            var (id, _) = await app.NewUser(mobileNumber: mobile);
            await app.Client().Send(Post, "/auth/otp/mobile", new { mobileNumber = mobile });
            // The prefix matches the text SendOTP sends, and the last space-separated word is
            // parsed, so a line ending "Your code is 482913" gives 482913.
            var code = int.Parse(app.Printed($"to {mobile}: Your code is ", 5000).Split(' ').Last());
            // XOR with 1 flips the lowest bit, so the guess always differs from the real code:
            // 482913 becomes 482912.
            Assert.Equal(401, await app.Client().Status(Post, "/auth/bymobile", new { mobileNumber = mobile, otp = code ^ 1 }));
            Assert.Equal(id, (await app.Client().Send(Post, "/auth/bymobile", new { mobileNumber = mobile, otp = code })).Get("userId"));
            // The same correct code fails the second time, since IsValidCode deletes a code when
            // it is used.
            Assert.Equal(401, await app.Client().Status(Post, "/auth/bymobile", new { mobileNumber = mobile, otp = code }));

            // SendOTP returns early for a number with no user, so the test expects nothing printed
            // for it.
            await app.Client().Send(Post, "/auth/otp/mobile", new { mobileNumber = "+4700000000" });
            Assert.Null(app.Printed("to +4700000000", 500));
        }

        [Fact]
        public async Task UsersAreRegisteredReadAndUpdated()
        {
            var eve = await app.Client().Send(Post, "/users", new { name = "Eve", email = "eve@example.com", password = "secret", isSuperUser = true });
            // RegisterUser forces IsSuperUser to false and stores the password hashed, so the
            // answer shows False and no plain "secret".
            Assert.Equal(("False", false), (eve.Get("isSuperUser"), eve.Get("password") == "secret"));
            var eveId = eve.Get("id");
            var (plainId, plain) = await app.NewUser();
            var (_, super) = await app.NewUser(superUser: true);
            Assert.Equal(403, await plain.Status(Get, "/users"));
            Assert.Contains(eveId, (await super.Send(Get, "/users")).ToString());
            Assert.Equal("True", (await super.Send(Patch, $"/users/{eveId}/isSuperUser", new { value = true })).Get("isSuperUser"));
            Assert.Equal("True", (await super.Send(Get, $"/users/{eveId}")).Get("isSuperUser"));

            // UpdateUser copies only name, email and mobile number, so the password stays as
            // stored. The login just after uses the new email with the old password.
            Assert.Equal("Renamed", (await plain.Send(Put, "/users", new { id = eveId, name = "Renamed", email = "renamed@example.com" })).Get("name"));
            await app.Client().Send(Post, "/auth/user", new { username = "renamed@example.com", password = "secret" });

            var company = (await super.Send(Post, "/companies", new { name = "Rights AS" })).Get("id");
            await super.Send(Post, $"/companies/{company}/users", new { userId = plainId });
            await super.Send(Post, $"/companies/{company}/pickupUserRights", new { userId = plainId, hasRights = true });
            var me = await plain.Send(Get, "/users/me");
            // Only pickup rights were granted, so the user's own view shows pickup user but not
            // admin.
            Assert.Equal(("Renamed", "True", "False"), (me.Get("name"), me.Get("isPickupUser"), me.Get("isAdmin")));
            Assert.Equal(company, (await super.Send(Get, $"/users/{plainId}/companies"))[0].Get("companyId"));
        }

        [Fact]
        public async Task RefusedMessageIsLoggedAndAnswers500()
        {
            var mobile = TestApp.NewMobile();
            await app.NewUser(mobileNumber: mobile);
            var log = new LogCapture();
            // A copy of the host with a wrong SMS API key and the capturing logger added.
            var wrongKey = app.WithWebHostBuilder(b => b.UseSetting("Brevo:SMS:ApiKey", "wrong").ConfigureServices(s => s.AddSingleton<ILoggerProvider>(log)));
            Assert.Equal(500, await wrongKey.CreateClient().Status(Post, "/auth/otp/mobile", new { mobileNumber = mobile }));
            // A single log line must carry both the request path and the SendSMS failure.
            Assert.Contains(log.Lines, l => l.Contains("Request Path /auth/otp/mobile") && l.Contains("SendSMS failed"));
            // The status is ignored; only the log line that quotes the literal {x} is checked.
            await wrongKey.CreateClient().Status(Get, "/cars/{x}");
            Assert.Contains(log.Lines, l => l.Contains("Message: '{x}'"));
            Assert.Contains("/Orders/{orderId}/pickupStatus", (await app.Client().Send(Get, "/swagger/v1/swagger.json")).Get("paths"));
        }

        // Keeps what the API logs.
        private class LogCapture : ILoggerProvider, ILogger
        {
            /// <summary>
            /// A concurrent bag, because log calls may arrive from several request threads at once.
            /// </summary>
            public readonly System.Collections.Concurrent.ConcurrentBag<string> Lines = new();
            /// <summary>
            /// Every category gets this same instance, so all lines land in one bag.
            /// </summary>
            public ILogger CreateLogger(string categoryName) => this;
            public IDisposable BeginScope<TState>(TState state) => null;
            public bool IsEnabled(LogLevel logLevel) => true;
            /// <summary>
            /// Each entry is stored as its formatted text, at every level, since IsEnabled always
            /// returns true.
            /// </summary>
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) => Lines.Add(formatter(state, exception));
            public void Dispose() { }
        }
    }
}
