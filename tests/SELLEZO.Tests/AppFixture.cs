using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Rg.Plugins.Popup.Services;
using SELLEZO.Controls;
using SELLEZO.AndroidHost;
using SELLEZO.Server;
using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The app as the host plays it: the backend stand-in in-process, a fresh data folder, the
    /// app's server setting pointed at the stand-in, and the manifest's launcher activity started.
    /// One app runs per process, so every test that drives it belongs to the "App" collection.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public const string Email = "jordan.reyes@example.com";
        public const string Password = "Grocer#2024";

        public WebApplication Server { get; }
        public Screen Screen { get; }

        /// <summary>The stand-in server's state; lock its Gate while reading or changing it.</summary>
        public BackendState State => BackendServer.State(Server);

        /// <summary>The seeded account the tests sign in with.</summary>
        public Account Jordan => State.Accounts.First(a => a.Email == Email);

        public AppFixture()
        {
            DataFolder.Use(Path.Combine(Path.GetTempPath(), "sellezo-tests-" + Guid.NewGuid().ToString("N")));
            Server = BackendServer.StartAsync().GetAwaiter().GetResult();
            ServerSetting.Apply(BackendServer.BaseAddress(Server));
            Screen = Screen.Start(Launcher.Find());
        }

        /// <summary>
        /// Signs in with the seeded account from the onboarding screen, unless a signed-in user
        /// is already on MainPage.
        /// </summary>
        public void SignIn()
        {
            CloseOpenScreens();
            if (Screen.Show().Contains("in MainPage"))
                return;
            Screen.Type("Email or phone number", Email);
            Screen.Type("Password", Password);
            Assert.Contains("in MainPage", Screen.Show());
        }

        /// <summary>
        /// Signs out from the More tab, back to onboarding with the local data cleared.
        /// </summary>
        public void SignOut()
        {
            CloseOpenScreens();
            if (!Screen.Show().Contains("in MainPage"))
                return;
            Screen.Tap("More");
            Screen.Tap("Log Out");
            if (Screen.Dialog != null)
                Screen.Answer("Yes");
            Assert.Contains("OnboardingPage", Screen.Show());
        }

        /// <summary>
        /// Android's back button until only a tab's root or the onboarding screen is left: an open
        /// dialog is dismissed, and a toast or busy indicator (which back does not close) is waited out.
        /// </summary>
        void CloseOpenScreens()
        {
            for (int i = 0; i < 12; i++)
            {
                // Back does not close a toast or busy indicator that stays, and would close the app under it.
                if (!WaitOutToastsAndBusyIndicators())
                    return;
                if (Screen.Dialog != null)
                {
                    Screen.Back();
                    continue;
                }
                var header = Screen.Show().Split('\n')[0];
                if (header.StartsWith("== OnboardingPage") || header.Contains("in MainPage > NavigationPage") && Screen.TopPage.Navigation.NavigationStack.Count <= 1)
                    return;
                Screen.Back();
            }
        }

        /// <summary>Waits up to 15 s while a toast or a busy indicator is the top popup; false if one stays.</summary>
        bool WaitOutToastsAndBusyIndicators()
        {
            for (int i = 0; i < 60; i++)
            {
                if (Screen.OnMain(() => PopupNavigation.Instance.PopupStack.LastOrDefault()) is not (ToastPopup or SSLBusyIndicator))
                    return true;
                Thread.Sleep(250);
                Screen.Settle();
            }
            return false;
        }

        /// <summary>The server's state of the seeded account's wallet entry for a campaign, or null.</summary>
        public string WalletState(string campaignId)
        {
            lock (State.Gate) return Jordan.Wallet.FirstOrDefault(w => w.CampaignId == campaignId)?.State;
        }

        /// <summary>Takes the coupons off the server wallet and signs in afresh, so the app holds no clip of them.</summary>
        public void FreshWithout(params string[] campaigns)
        {
            lock (State.Gate) Jordan.Wallet.RemoveAll(w => campaigns.Contains(w.CampaignId));
            SignOut();
            SignIn();
        }

        /// <summary>A name no other test uses.</summary>
        public static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 5);

        /// <summary>
        /// Puts a list holding the catalogue products <paramref name="codes"/> on Jordan's lists on
        /// the server, last changed at <paramref name="updated"/>, as another phone would.
        /// </summary>
        public void ServerList(string name, DateTimeOffset updated, params long[] codes)
        {
            lock (State.Gate)
            {
                var items = new JsonArray();
                foreach (var code in codes)
                {
                    var p = (JsonObject)State.Products.OfType<JsonObject>().First(x => (long)x["ProductWDCode"] == code).DeepClone();
                    p["id"] = Guid.NewGuid().ToString();
                    p["PrimaryUPC"] = p["PrimaryUPC"]?.ToString();
                    p["Quantity"] = 1;
                    p["IsAdhoc"] = false;
                    p["IsChecked"] = false;
                    items.Add(p);
                }
                Jordan.Lists.Add(new JsonObject
                {
                    ["Id"] = Guid.NewGuid().ToString(),
                    ["Name"] = name,
                    ["CustomerId"] = Jordan.MemberId,
                    ["CreatedBy"] = Jordan.MemberId,
                    ["IsDelete"] = false,
                    ["CreatedDate"] = DateTimeOffset.Now.ToString("o"),
                    ["UpdatedDate"] = updated.ToString("o"),
                    ["Products"] = items,
                    ["AdhocProducts"] = new JsonArray()
                });
            }
        }

        /// <summary>Pulls the list view down to refresh, as the gesture does.</summary>
        public void PullToRefresh()
        {
            Screen.Show();
            var list = (Xamarin.Forms.ListView)Screen.Items.First(i => i.Target is Xamarin.Forms.ListView lv && lv.RefreshCommand != null).Target;
            Screen.Do(() => list.RefreshCommand.Execute(null));
        }

        /// <summary>What the app writes on Console.Out while <paramref name="action"/> runs.</summary>
        public static string Printed(Action action)
        {
            var original = Console.Out;
            var capture = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(capture));
            try { action(); }
            finally { Console.SetOut(original); }
            return capture.ToString();
        }

        /// <summary>Lets the app's timers and timed steps run until the screen shows <paramref name="text"/>; fails if it never does.</summary>
        public string WaitFor(string text, int seconds = 5)
        {
            var screen = Screen.Show();
            for (int i = 0; i < seconds * 4 && !screen.Contains(text); i++)
            {
                Thread.Sleep(250);
                Screen.Settle();
                screen = Screen.Show();
            }
            Assert.Contains(text, screen);
            return screen;
        }

        /// <summary>The toast popup stays its length in seconds and swallows back; waits until it is gone.</summary>
        public void WaitOutToast()
        {
            for (int i = 0; i < 60 && Screen.Show().StartsWith("== ToastPopup"); i++)
            {
                Thread.Sleep(250);
                Screen.Settle();
            }
        }

        /// <summary>Taps the first item reading <paramref name="button"/> after the label <paramref name="row"/>.</summary>
        public void TapInRow(string row, string button)
        {
            Screen.Show();
            var items = Screen.Items.ToList();
            int at = items.FindIndex(i => i.Text == row);
            Assert.True(at >= 0, "no row " + row + "\n" + Screen.Show());
            Screen.Tap(items.Skip(at).First(i => i.Text == button).Number);
        }

        public void Dispose()
        {
            Screen.Quit();
            Server.StopAsync().GetAwaiter().GetResult();
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
