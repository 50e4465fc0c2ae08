/*
 * Helpers shared by every part of Jobs, plus the tests that run first. Tests carry A_, B_, C_ and
 * Z_ name prefixes for the ByName orderer: A_ tests run before login, B_ tests log in, and Z_
 * closes the shared window. Chat and Sent work against marks in the App.Twitch log, so only lines
 * written after a mark count.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SelloutBits.Tests
{
    [TestCaseOrderer("SelloutBits.Tests.ByName", "SelloutBits.Tests")]
    public partial class Jobs
    {
        private static string[] Items(ListBox lb)
        {
            // Runs on the UI thread and copies the items out as strings, so callers get a snapshot
            // rather than the live collection.
            return App.Ui(() => lb.Items.Cast<object>().Select(x => x.ToString()).ToArray());
        }

        private static JObject SavedSettings()
        {
            // Reread on every call, so each assertion sees the file as last written and never a
            // cached copy.
            return JObject.Parse(File.ReadAllText(Path.Combine(App.SettingsFolder, "Settings.json")));
        }

        /// <summary>
        /// A viewer says this in the channel through the stand-in's console.
        /// </summary>
        private static int Chat(string login, string text)
        {
            // The mark is taken before sending, so the wait matches only the echo of this message.
            // The mark is returned so the caller can search for replies from the same point.
            int mark = App.Twitch.Mark();
            App.Twitch.Send("chat " + login + " " + text);
            App.Twitch.WaitFor(mark, "said: " + login);
            return mark;
        }

        /// <summary>
        /// The program sent this text to the channel since the mark.
        /// </summary>
        private static void Sent(int mark, string text)
        {
            App.Twitch.WaitFor(mark, "PRIVMSG #streamer :" + text);
        }

        /// <summary>
        /// A helper window hides when the user closes it, but does not hold up an application
        /// exit: the FormClosing that Application.Exit raises is not cancelled.
        /// </summary>
        private static bool LetsExitClose(Form window)
        {
            // Cancel starts false. OnFormClosing is protected, so it is invoked through
            // reflection, and any handler that sets Cancel shows up in the result.
            var exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
            App.Ui(() => typeof(Form).GetMethod("OnFormClosing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { exit }));
            return !exit.Cancel;
        }

        private static void NotSent(int mark, string text)
        {
            // A negative check cannot wait for a line, so it sleeps 2.5 seconds to give the
            // program time to send, then scans every line since the mark.
            Thread.Sleep(2500);
            Assert.DoesNotContain(App.Twitch.Since(mark), x => x.Contains("PRIVMSG #streamer :" + text));
        }

        [Fact]
        public void A_Job01_StartSeedsLevelsAndMovesOldSettings()
        {
            var form = App.Form;
            Assert.True(App.Ui(() => form.Visible));
            // Expected defaults seeded on first start, in ascending bit ranges.
            Assert.Equal(new[] { "69 - 99 bits: 1 second", "100 - 499 bits: 30 seconds", "500 - 999 bits: 60 seconds", "1000 - 9999 bits: 300 seconds", "10000 - 999999 bits: 3600 seconds" }, Items(form.TimeoutLevelsLB));
            Assert.Equal(new[] { "100 - 499 bits: 60 seconds", "500 - 999 bits: 300 seconds", "1000 - 9999 bits: 600 seconds", "10000 - 999999 bits: 86400 seconds" }, Items(form.VIPLevelsLB));
            // The old file in the working folder was moved, and its setting kept.
            Assert.False(File.Exists(Path.Combine(App.ConfigHome, "Settings.json")));
            // "moved" must have come from the old file, which is no longer in ConfigHome.
            Assert.Equal("moved", (string)SavedSettings()["EmoteOnlyChatMessage"]);
            Assert.Equal(new System.Drawing.Point(123, 45), App.Ui(() => form.Location));
        }

        [Fact]
        public void A_Job17_StatsWarnWhenNotLoggedIn()
        {
            var settings = App.Form.SettingsF;
            // Drains dialogs collected earlier, so the assertion below sees only those this click
            // raised.
            App.TakeDialogs();
            App.Ui(() => App.Form.SettingsBtn.PerformClick());
            App.Ui(() => settings.TabControl2.SelectedTab = settings.StreamStatsTP);
            App.Ui(() => settings.GatherStatsBtn.PerformClick());
            // Runs before any B_ test logs in, so the window is still signed out.
            Assert.Contains(App.TakeDialogs(), x => x.StartsWith("Error") && x.Contains("You must be signed in"));
            App.Ui(() => settings.Close());
        }

        [Fact]
        public void A_Job21_ErrorsAreWrittenAndShown()
        {
            App.TakeDialogs();
            // The token "unknowntoken" must produce a 401 error, shown as a dialog and also
            // appended to Errors.txt in SettingsFolder.
            App.Ui(() => App.Form.OAuthTxt.Text = "unknowntoken");
            App.Ui(() => App.Form.LoginBtn.PerformClick());
            Assert.Contains(App.TakeDialogs(), x => x.StartsWith("Error in Login") && x.Contains("401"));
            Assert.Contains("There was an error in \"Login\"", File.ReadAllText(Path.Combine(App.SettingsFolder, "Errors.txt")));
        }

        [Fact]
        public void B_Job04_LoginValidatesTokenAndJoinsChat()
        {
            var form = App.Form;
            App.TakeDialogs();
            App.Ui(() => form.OAuthTxt.Text = "");
            App.Ui(() => form.LoginBtn.PerformClick());
            // An empty token raises no dialog at all.
            Assert.Empty(App.TakeDialogs());

            App.Ui(() => form.OAuthTxt.Text = "scopelesstoken");
            App.Ui(() => form.LoginBtn.PerformClick());
            Assert.Contains(App.TakeDialogs(), x => x.StartsWith("Error logging in") && x.Contains("channel:moderate"));
            // A token that lacks the channel:moderate scope is rejected, and no Bot is created.
            Assert.Null(App.Ui(() => form.Bot));

            // The mark comes before App.Login, so JOIN, the .mods request and the auth_token line
            // are all matched from this login.
            int mark = App.Twitch.Mark();
            App.Login();
            Assert.Contains(App.TakeDialogs(), x => x.StartsWith("Logged in"));
            Assert.StartsWith("(streamer) ", App.Ui(() => form.Text));
            Assert.True(App.Ui(() => form.GroupBox2.Enabled));
            App.Twitch.WaitFor(mark, "JOIN #streamer");
            App.Twitch.WaitFor(mark, "PRIVMSG #streamer :.mods");
            App.Twitch.WaitFor(mark, "\"auth_token\": \"streamertoken\"");
        }
    }
}
