using System.Threading.Tasks;
using SELLEZO.Constants;
using SELLEZO.Services;
using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The app's calls reach the backend stand-in through its one server setting.
    /// </summary>
    [Collection("App")]
    public class BackendTests
    {
        readonly AppFixture app;

        public BackendTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public async Task Signing_in_through_the_apps_service_returns_the_seeded_customer()
        {
            var response = await new RestServices().ValidatePasswordTokenFromEmail(AppFixture.Email, AppFixture.Password);

            Assert.False(string.IsNullOrEmpty(response.Object.Token));
            Assert.Equal("Jordan", response.Object.Customer.FirstName);
            Assert.Null(response.FaultMessage);
        }

        [Fact]
        public async Task A_wrong_password_comes_back_as_a_fault_without_a_token()
        {
            var response = await new RestServices().ValidatePasswordTokenFromEmail(AppFixture.Email, "Wrong#2024");

            Assert.Null(response.Object?.Token);
            Assert.False(string.IsNullOrEmpty(response.FaultMessage.Message));
        }

        [Fact]
        public void SetStrings_moves_the_API_hosts_to_the_local_server_and_keeps_their_paths()
        {
            string local = HTTPStrings.LocalServerUrl;
            try
            {
                HTTPStrings.LocalServerUrl = null;
                app.Screen.OnMain(() => { new HTTPStrings().SetStrings(); return 0; });
                Assert.Equal("https://api.grocer-group.example/mobilefirst/api/", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                Assert.Equal(443, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT);

                HTTPStrings.LocalServerUrl = local;
                app.Screen.OnMain(() => { new HTTPStrings().SetStrings(); return 0; });
                Assert.Equal(local.TrimEnd('/') + "/mobilefirst/api/", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                Assert.Equal(new System.Uri(local).Port, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT);
            }
            finally
            {
                HTTPStrings.LocalServerUrl = local;
                app.Screen.OnMain(() => { new HTTPStrings().SetStrings(); return 0; });
            }
        }
    }
}
