/*
 * Hosts the API in memory and points its database and Brevo email and SMS base URLs at two node
 * scripts it launches. Every line the scripts write to standard output is collected so tests can
 * wait for it. Tests get authenticated clients, a helper that registers users and can flag them as
 * super users through the app's own repositories, and a reader of order log writers. Extension
 * methods send JSON and assert success. The collection definition makes one instance shared by
 * every test class in the app collection, so the scripts start once and are killed on disposal.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Valsadex.Data.API;

namespace TaltaVel.Tests
{
    // The API on the MongoDB and Brevo stand-ins of stubs/, started on free ports; keeps what they print.
    public class TestApp : WebApplicationFactory<Program>
    {
        /// <summary>
        /// Processes started by Start, killed in Dispose.
        /// </summary>
        private readonly List<Process> stubs = new();
        /// <summary>
        /// Output callbacks append on other threads, so every read and write of this list takes its
        /// lock.
        /// </summary>
        private readonly List<string> output = new();
        private readonly string mongo, brevo;

        public TestApp()
        {
            // Both scripts start in the constructor, which runs before ConfigureWebHost, so the
            // URLs are already set when the host is built.
            mongo = $"mongodb://127.0.0.1:{Start("mongo.js")}";
            brevo = $"http://127.0.0.1:{Start("brevo.js")}/v3";
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.UseSetting("DatabaseSettings:ConnectionString", mongo);
            builder.UseSetting("Brevo:Email:BaseUrl", brevo);
            builder.UseSetting("Brevo:SMS:BaseUrl", brevo);
        }

        private int Start(string script)
        {
            // Binding to port 0 lets the OS choose a free port, which is read and then released
            // for the script to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var dir = AppContext.BaseDirectory;
            // Walks up from the test output directory to the first ancestor whose stubs folder
            // holds the script; that folder becomes the working directory.
            while (!File.Exists(Path.Combine(dir, "stubs", script)))
                dir = Path.GetDirectoryName(dir);
            var process = new Process { StartInfo = new ProcessStartInfo("node", $"{script} {port}") { WorkingDirectory = Path.Combine(dir, "stubs"), RedirectStandardOutput = true } };
            // e.Data is null when the stream closes, which is why Printed tests l?.Contains.
            process.OutputDataReceived += (_, e) => { lock (output) output.Add(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            stubs.Add(process);
            // The port is returned only after the script prints that it listens on it, waiting up
            // to 10000 ms.
            Assert.True(SpinWait.SpinUntil(() => Printed($"listening on 127.0.0.1:{port}") != null, 10000));
            return port;
        }

        /// <summary>
        /// Next's upper bound is exclusive, so this gives +47 followed by eight digits, 10000000 to
        /// 99999998.
        /// </summary>
        public static string NewMobile() => "+47" + Random.Shared.Next(10000000, 99999999);

        // The last line that the stand-ins printed with the text, waiting a while for it.
        public string Printed(string text, int waitMs = 0)
        {
            string line = null;
            // LastOrDefault takes the newest matching line, so repeated texts find the latest
            // message. With waitMs 0, SpinUntil checks only once.
            SpinWait.SpinUntil(() => { lock (output) line = output.LastOrDefault(l => l?.Contains(text) == true); return line != null; }, waitMs);
            return line;
        }

        public HttpClient Client(string token = null)
        {
            var client = CreateClient();
            // A null token leaves the Authorization header unset, for anonymous calls such as
            // registering and logging in.
            client.DefaultRequestHeaders.Authorization = token == null ? null : new AuthenticationHeaderValue("Bearer", token);
            return client;
        }

        // Registers and logs in a new user; no route makes a super user, so that is done in the database.
        public async Task<(string Id, HttpClient Client)> NewUser(bool superUser = false, string mobileNumber = null)
        {
            var email = Guid.NewGuid() + "@example.com";
            // A new GUID email per call keeps registrations distinct in the shared database.
            var id = (await Client().Send(HttpMethod.Post, "/users", new { name = "Tester", email, password = "secret", mobileNumber })).Get("id");
            if (superUser)
            {
                // The repository comes from a scope of the app's own service provider, so the flag
                // lands in the database the API reads.
                using var scope = Services.CreateScope();
                var users = scope.ServiceProvider.GetRequiredService<IUserRepository>();
                var stored = await users.GetById(id);
                stored.IsSuperUser = true;
                await users.Update(stored);
            }
            // The login comes after the flag is written, and its token becomes the bearer header
            // of the returned client.
            return (id, Client((await Client().Send(HttpMethod.Post, "/auth/user", new { username = email, password = "secret" })).Get("token")));
        }

        public async Task<IEnumerable<string>> LogWriters(string orderId)
        {
            using var scope = Services.CreateScope();
            // Yields each log entry's UserId in the order the repository returns them, which tests
            // compare in sequence.
            return (await scope.ServiceProvider.GetRequiredService<IOrderLogRepository>().Find(l => l.OrderId == orderId)).Select(l => l.UserId);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The host is disposed before the processes are killed.
            stubs.ForEach(p => p.Kill());
        }
    }

    public static class HttpClientExtensions
    {
        // Sends the request, requires a success and gives the JSON answer (Undefined when empty).
        public static async Task<JsonElement> Send(this HttpClient client, HttpMethod method, string url, object body = null)
        {
            var response = await client.SendAsync(new HttpRequestMessage(method, url) { Content = JsonContent.Create(body) });
            var text = await response.Content.ReadAsStringAsync();
            // The failure message carries the method, URL, status code and response text.
            Assert.True(response.IsSuccessStatusCode, $"{method} {url}: {(int)response.StatusCode} {text}");
            // Parsing is skipped for an empty body, as JsonDocument.Parse would throw on an empty
            // string.
            return text.Length == 0 ? default : JsonDocument.Parse(text).RootElement;
        }

        /// <summary>
        /// ToString gives a string value unquoted and any other value as raw JSON, so numbers
        /// compare as "0" or "1".
        /// </summary>
        public static string Get(this JsonElement json, string name) => json.GetProperty(name).ToString();

        /// <summary>
        /// Unlike Send, this asserts nothing, so tests can check codes such as 403 and 204.
        /// </summary>
        public static async Task<int> Status(this HttpClient client, HttpMethod method, string url, object body = null) =>
            (int)(await client.SendAsync(new HttpRequestMessage(method, url) { Content = JsonContent.Create(body) })).StatusCode;
    }

    /// <summary>
    /// Ties every test class marked Collection("app") to one shared TestApp instance.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<TestApp>
    {
    }
}
