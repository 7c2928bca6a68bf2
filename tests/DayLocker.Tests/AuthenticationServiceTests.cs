/*
 * Drives AuthenticationService against Flurl's HttpTest with in-memory preferences, setup and
 * metrics, then checks what each call sent and what it left stored. Each test opens its own
 * HttpTest, which captures the service's HTTP calls made while it is open, so the canned response
 * set just before a call is the one the service gets. xUnit builds a new class instance per test,
 * so the preferences start empty each time unless a test seeds them.
 */
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Services;
using Xunit;

namespace DayLocker.Tests
{
    public class AuthenticationServiceTests
    {
        private readonly FakeUserPreference _pref = new FakeUserPreference();
        private readonly AuthenticationService _service;

        public AuthenticationServiceTests()
        {
            // The metrics object only collects event names; none of these tests read it.
            _service = new AuthenticationService(new FakeAppSetup(), _pref, new FakeMetricsService());
        }

        [Fact]
        public async Task Login_DayLocker_SendsUpperCasedIdAndStoresTheToken()
        {
            using (var server = TestServer.Start())
            {
                // The body's token keeps its "Bearer " prefix, while the assertion below expects
                // the stored access token without it.
                server.RespondWith("{\"Token\":\"Bearer abc123\"}", 200);

                Assert.True(await _service.Login("user@example.com", "secret"));

                server.ShouldHaveCalled("http://server.test/api/auth/login").WithVerb(HttpMethod.Post).Times(1);
                Assert.Contains("\"email\":\"USER@EXAMPLE.COM\"", server.CallLog.Single().RequestBody);
                Assert.Equal("abc123", _pref.AuthToken.ToOAuthToken().AccessToken);
                Assert.Equal("user@example.com", _pref.UserName);
                Assert.True(_service.IsUserAuthenticated());
            }
        }

        [Fact]
        public async Task Login_Refused_ClearsTheStoredToken()
        {
            // A token and user name seeded beforehand, which a refused login has to wipe.
            _pref.AuthToken = "{\"AccessToken\":\"old\",\"IsActuallyValid\":true}";
            _pref.UserName = "old@example.com";
            using (var server = TestServer.Start())
            {
                server.RespondWith("", 401);

                Assert.False(await _service.Login("user@example.com", "wrong"));

                Assert.Equal(string.Empty, _pref.AuthToken);
                Assert.Equal(string.Empty, _pref.UserName);
                Assert.False(_service.IsUserAuthenticated());
            }
        }

        [Fact]
        public async Task Logout_ClearsTheStoredTokenEvenWhenTheServerFails()
        {
            _pref.AuthToken = "{\"AccessToken\":\"abc123\",\"IsActuallyValid\":true}";
            _pref.DeviceToken = "device";
            using (var server = TestServer.Start())
            {
                // A timeout is a transport failure, which this HttpTest raises as an exception
                // rather than as a status; Logout still returns false and clears both stored
                // values.
                server.SimulateTimeout();

                Assert.False(await _service.Logout());

                server.ShouldHaveCalled("*/auth/logout").WithOAuthBearerToken("abc123");
                Assert.Equal(string.Empty, _pref.AuthToken);
                Assert.Equal(string.Empty, _pref.DeviceToken);
            }
        }

        /// <summary>
        /// Only the status differs between the two cases; the body is an empty object either way.
        /// </summary>
        [Theory]
        [InlineData(200, true)]
        [InlineData(401, false)]
        public async Task ValidateCredentials_AsksTheServerWithTheStoredToken(int status, bool expected)
        {
            _pref.AuthToken = "{\"AccessToken\":\"abc123\",\"IsActuallyValid\":true}";
            using (var server = TestServer.Start())
            {
                server.RespondWith("{}", status);

                Assert.Equal(expected, await _service.ValidateCredentials());

                server.ShouldHaveCalled("http://server.test/api/auth/getprofile").WithVerb(HttpMethod.Get).WithOAuthBearerToken("abc123");
            }
        }
    }
}
