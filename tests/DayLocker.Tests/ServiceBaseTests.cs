/*
 * Tests how LockerService.GetReservationLockers turns HTTP outcomes into its result: a retry on
 * 401 after a token refresh, and failure on an unreadable body, a server error or a thrown call.
 * Each test sets up a TestServer, queues replies with RespondWith or simulates a timeout, then
 * checks the calls the server logged and the result's Success, StatusCode and Data.
 * UserServiceTests checks separately that ResetPassword puts the organisation in the request body.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using SYBEZO.Core.Services;
using Xunit;

namespace DayLocker.Tests
{
    /// <summary>
    /// ServiceBase.ProcessServiceMethod, through LockerService.GetReservationLockers.
    /// </summary>
    public class ServiceBaseTests
    {
        /// <summary>
        /// A single reservation; the first test expects BroadcastId "10-20" to come back with
        /// iBeaconRangeMinor "20", the part after the dash.
        /// </summary>
        private const string Reservations = "[{\"KioskId\":\"K1\",\"LockerNumber\":\"7\",\"BroadcastId\":\"10-20\"}]";

        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts from this token,
        /// whose AccessToken "stale" is expected on the first request.
        /// </summary>
        private readonly FakeUserPreference _pref = new FakeUserPreference { AuthToken = "{\"AccessToken\":\"stale\",\"IsActuallyValid\":true}" };

        private LockerService NewService(FakeAuthenticationService auth)
        {
            return new LockerService(new FakeAppSetup(), _pref, auth, new FakeMetricsService());
        }

        [Fact]
        public async Task Unauthorized_IsRetriedOnceWithTheRefreshedToken()
        {
            var auth = new FakeAuthenticationService(_pref, refreshes: true);
            using (var server = TestServer.Start())
            {
                // Replies are queued in order: the first call gets 401 with an empty body, and the
                // retry gets the reservations.
                server.RespondWith("", 401).RespondWith(Reservations, 200);

                var result = await NewService(auth).GetReservationLockers();

                Assert.Equal(1, auth.RefreshCount);
                // Together with the next line, this requires exactly two calls: one with the old
                // token before the refresh, and one with "fresh" after it.
                server.ShouldHaveCalled("*/locker/reservations").WithOAuthBearerToken("stale").Times(1);
                server.ShouldHaveCalled("*/locker/reservations").WithOAuthBearerToken("fresh").Times(1);
                Assert.True(result.Success);
                Assert.Equal(HttpStatusCode.OK, result.StatusCode);
                Assert.Equal("20", result.Data[0].iBeaconRangeMinor);
            }
        }

        [Fact]
        public async Task Unauthorized_AfterAFailedRefresh_IsNotRetried()
        {
            var auth = new FakeAuthenticationService(_pref, refreshes: false);
            using (var server = TestServer.Start())
            {
                server.RespondWith("", 401).RespondWith(Reservations, 200);

                var result = await NewService(auth).GetReservationLockers();

                server.ShouldHaveCalled("*/locker/reservations").Times(1);
                Assert.False(result.Success);
                Assert.Equal(HttpStatusCode.Unauthorized, result.StatusCode);
                Assert.Null(result.Data);
            }
        }

        [Fact]
        public async Task UnreadableBody_Fails()
        {
            using (var server = TestServer.Start())
            {
                // The status is 200 but the body can't be parsed, so the result keeps OK as its
                // status and still reports failure with no data.
                server.RespondWith("<html>not json</html>", 200);

                var result = await NewService(new FakeAuthenticationService(_pref, true)).GetReservationLockers();

                Assert.False(result.Success);
                Assert.Equal(HttpStatusCode.OK, result.StatusCode);
                Assert.Null(result.Data);
            }
        }

        [Theory]
        [InlineData(500)]
        [InlineData(503)]
        public async Task ServerError_Fails_EvenWithAReadableBody(int status)
        {
            using (var server = TestServer.Start())
            {
                // The body here is the same parseable reservations as in the success test, so only
                // the 5xx status can be what makes the result fail; that status is passed through
                // as it is.
                server.RespondWith(Reservations, status);

                var result = await NewService(new FakeAuthenticationService(_pref, true)).GetReservationLockers();

                Assert.False(result.Success);
                Assert.Equal((HttpStatusCode)status, result.StatusCode);
                Assert.Null(result.Data);
            }
        }

        [Fact]
        public async Task AnException_BecomesRequestTimeout()
        {
            using (var server = TestServer.Start())
            {
                // The call throws instead of getting a reply, and the service is expected to
                // report this as RequestTimeout.
                server.SimulateTimeout();

                var result = await NewService(new FakeAuthenticationService(_pref, true)).GetReservationLockers();

                Assert.False(result.Success);
                Assert.Equal(HttpStatusCode.RequestTimeout, result.StatusCode);
            }
        }
    }

    public class UserServiceTests
    {
        [Fact]
        public async Task ResetPassword_SendsTheChosenOrganisation()
        {
            var setup = new FakeAppSetup();
            // ApiUrls is indexed by the ApiUrl enum cast to int, so this entry gives ResetPassword
            // the path it posts to.
            setup.ApiUrls[(int)SYBEZO.Core.ApiUrl.Accounts_ResetPassword] = "accounts/reset-password";
            var pref = new FakeUserPreference();
            var service = new UserService(setup, pref, new FakeAuthenticationService(pref, false), new FakeMetricsService());
            var organisation = Guid.NewGuid();
            using (var server = TestServer.Start())
            {
                server.RespondWith("", 200);

                Assert.True(await service.ResetPassword("user@example.com", "123456", "New#2024", organisation, Guid.NewGuid()));

                // Single also asserts that exactly one request was sent, and the JSON key is
                // spelled "organizationId".
                Assert.Contains("\"organizationId\":\"" + organisation + "\"", server.CallLog.Single().RequestBody);
            }
        }
    }
}
