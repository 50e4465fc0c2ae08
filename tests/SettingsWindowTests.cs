/*
 * Drives the settings window on the UI thread and checks each change twice: in the window's
 * controls and in the Settings.json file on disk. Each test opens the window through SettingsBtn,
 * selects a tab, acts, then reads the results back with Items, SavedSettings, Chat and Sent from
 * the other part of Jobs. All tests share one App.Form and its SettingsF, so anything a test
 * leaves behind is seen by the tests that run after it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SelloutBits.Tests
{
    public partial class Jobs
    {
        /// <summary>
        /// Depth-first search in control-tree order: each child is tested before its own children
        /// are searched, so the first match wins. It returns null when nothing matches, so a caller
        /// that dereferences the result throws NullReferenceException if the control is absent.
        /// </summary>
        private static T Find<T>(Control parent, Func<T, bool> which) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t && which(t))
                    return t;
                // Runs for every child, including a child of type T that failed the predicate, so
                // nested matches are still found.
                var inner = Find(c, which);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        [Fact]
        public void C_Job15_OtherSettings()
        {
            var settings = App.Form.SettingsF;
            App.Ui(() => App.Form.SettingsBtn.PerformClick());
            App.Ui(() => settings.TabControl2.SelectedTab = settings.ExcludedUsersTP);
            // The answer is set up before AddBtn is clicked, because that click is what brings up
            // the prompt this handler fills in.
            App.Answer("Add excluded user", f =>
            {
                // The padded " Shy " is matched against plain "Shy" below, so the added name must
                // be stored trimmed.
                Find<TextBox>(f, x => true).Text = " Shy ";
                Find<Button>(f, x => x.Text == "OK").PerformClick();
            });
            App.Ui(() => settings.AddBtn.PerformClick());
            Assert.Contains("Shy", Items(settings.ExcludedLB));
            // ExcludedUsers is a JSON array, so each token is cast to string before the search.
            Assert.Contains("Shy", SavedSettings()["ExcludedUsers"].Select(x => (string)x));
            App.Ui(() => settings.ExcludedLB.SelectedItem = "Shy");
            App.Ui(() => settings.DeleteBtn.PerformClick());
            Assert.DoesNotContain("Shy", Items(settings.ExcludedLB));
            // Empty rather than merely missing "Shy", so this holds only if the list had no other
            // excluded users before the test.
            Assert.Empty(SavedSettings()["ExcludedUsers"]);

            // No save button is pressed after these changes, so the file read next must already
            // hold them.
            App.Ui(() =>
            {
                settings.EmoteOnlyLengthNUD.Value = 77;
                settings.T3SubNUD.Value = 33;
                settings.SubRewardGiftedGifterRB.Checked = true;
                settings.CommunityVIPMaxNUD.Value = 7;
                settings.TimeoutImmunityCommandTxt.Text = "!shield";
            });
            var saved = SavedSettings();
            Assert.Equal(77, (int)saved["EmoteOnlyLength"]);
            Assert.Equal(33, (int)saved["T3SubLength"]);
            // Checking the gifter radio button stores SubRewardGiftedIsRecipient as false.
            Assert.False((bool)saved["SubRewardGiftedIsRecipient"]);
            Assert.Equal(7, (int)saved["CommunityVIPMax"]);
            Assert.Equal("!shield", (string)saved["TimeoutImmunityCommand"]);
            // Not asserted; the shared window keeps "!immunity" for the tests that follow.
            App.Ui(() => settings.TimeoutImmunityCommandTxt.Text = "!immunity");
        }

        [Fact]
        public void C_Job16_ManualActions()
        {
            App.Login();
            var form = App.Form;
            var settings = form.SettingsF;
            App.Ui(() => form.SettingsBtn.PerformClick());
            App.Ui(() => settings.TabControl2.SelectedTab = settings.ManualActionsTP);
            App.Ui(() => settings.TabControl1.SelectedTab = settings.TabPage1);
            // Mark records the current position in the Twitch log, so each Sent call matches only
            // lines written after it.
            int mark = App.Twitch.Mark();
            App.Ui(() =>
            {
                settings.TimeoutUsernameTxt.Text = "@HandMade";
                settings.TimeoutLengthNUD.Value = 10;
                settings.TimeoutBtn.PerformClick();
            });
            // "@HandMade" is expected as "handmade": the leading @ is dropped and the name
            // lowercased, and 10 comes from TimeoutLengthNUD.
            Sent(mark, "/timeout handmade 10 I redeemed timeout.");

            App.Ui(() =>
            {
                // Clearing Chatters and adding exactly two names means "?2" must pick both, giving
                // one /vip per name and a summary naming 2 viewers for 45 seconds.
                form.Chatters.Clear();
                form.Chatters["luckya"] = DateTime.Now;
                form.Chatters["luckyb"] = DateTime.Now;
                settings.TabControl1.SelectedTab = settings.TabPage2;
                settings.VIPUsernameTxt.Text = "?2";
                settings.VIPLengthNUD.Value = 45;
                settings.VIPBtn.PerformClick();
            });
            Sent(mark, "/vip luckya");
            Sent(mark, "/vip luckyb");
            Sent(mark, "/me I randomly gifted 45 seconds VIP to 2 viewers: luckya, luckyb");
            App.Ui(() => settings.Close());
        }

        [Fact]
        public void C_Job17_StreamStats()
        {
            App.Login();
            var settings = App.Form.SettingsF;
            // Two distinct chatters are needed for the row checks below that expect counts of at
            // least 2.
            Chat("subsam", "hi");
            Chat("folfay", "hi");
            App.Ui(() => App.Form.SettingsBtn.PerformClick());
            App.Ui(() => settings.TabControl2.SelectedTab = settings.StreamStatsTP);
            App.Ui(() => settings.GatherStatsBtn.PerformClick());
            // Gathering runs in the background. Completion is taken as the button being
            // re-enabled, the progress bar being full and the first row's value being 42. Equals
            // is used because Cell.Value is a boxed object.
            Assert.True(App.WaitFor(() => settings.GatherStatsBtn.Enabled && settings.StatsPB.Value == settings.StatsPB.Maximum && Equals(settings.StatsDGV.Rows[0].Cells[1].Value, 42), 20000));
            App.Ui(() =>
            {
                var rows = settings.StatsDGV.Rows;
                Assert.True((int)rows[1].Cells[1].Value >= 2);
                Assert.True((int)rows[9].Cells[1].Value >= 1);
                Assert.True((int)rows[10].Cells[1].Value >= 2);
            });
            string copied = App.Ui(() =>
            {
                settings.CopyToolStripMenuItem.PerformClick();
                // The clipboard is read inside App.Ui because WinForms clipboard access needs the
                // STA UI thread.
                return Clipboard.GetText();
            });
            Assert.Contains("Viewers\t42\tN/A", copied);
            // The copied text must hold exactly 12 non-empty lines.
            Assert.Equal(12, copied.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Length);
            App.Ui(() => settings.Close());
        }
    }
}
