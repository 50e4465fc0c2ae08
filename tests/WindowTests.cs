/*
 * Tests the debug window and the closing of the main window. The debug test feeds chat and sub
 * events through App.Twitch and polls the window's lists and log. The Z_ test disposes the shared
 * App.Form, so no test can run after it.
 */
using System.IO;
using Xunit;

namespace SelloutBits.Tests
{
    public partial class Jobs
    {
        [Fact]
        public void C_Job18_DebugWindow()
        {
            App.Login();
            var form = App.Form;
            var debug = form.Debug;
            // The debug menu must be wired as SelloutLbl's context menu.
            Assert.Same(form.DebugCMS, App.Ui(() => form.SelloutLbl.ContextMenuStrip));
            App.Ui(() => form.DebugToolStripMenuItem.PerformClick());
            Assert.True(App.Ui(() => debug.Visible));
            Chat("subsam", "Cheer100 !nothing here");
            Assert.True(App.WaitFor(() => debug.CheersLB.Items.Contains("    here")));
            App.Twitch.Send("sub debsub 3000 2 great stream");
            // The sub values 3000 and 2 are expected to show as "2 month(s) at T3" in the last
            // line of SubsLB.
            Assert.True(App.WaitFor(() => ((string)debug.SubsLB.Items[debug.SubsLB.Items.Count - 1]).EndsWith("debsub subscribed for 2 month(s) at T3")));

            App.Ui(() => debug.LogCB.Checked = true);
            Chat("logger", "a line for the log");
            Assert.True(App.WaitFor(() => debug.LogTxt.Text.Contains("PRIVMSG #streamer :a line for the log")));
            App.Ui(() => debug.LogCB.Checked = false);
            // An exit close must not be cancelled, while the user close after it only hides the
            // window: it ends neither visible nor disposed.
            Assert.True(LetsExitClose(debug));
            App.Ui(() => debug.Close());
            Assert.False(App.Ui(() => debug.Visible || debug.IsDisposed));
        }

        /// <summary>
        /// Closes the shared main window, so it runs last.
        /// </summary>
        [Fact]
        public void Z_Job20_CloseDisconnectsAndSaves()
        {
            App.Login();
            var form = App.Form;
            int mark = App.Twitch.Mark();
            App.Ui(() =>
            {
                form.SettingsF.Close();
                // Changed on the settings object directly, with no control involved, so the value
                // can only reach the file through the save that Close performs.
                form.S.EmoteOnlyChatMessage = "saved on close";
                form.Close();
            });
            App.Twitch.WaitFor(mark, "PART #streamer");
            App.Twitch.WaitFor(mark, "chat: streamer disconnected");
            Assert.Equal("saved on close", (string)SavedSettings()["EmoteOnlyChatMessage"]);
            // The main form is disposed, but SettingsF was only hidden and can still be read.
            Assert.True(form.IsDisposed);
            Assert.False(form.SettingsF.Visible);
        }
    }
}
