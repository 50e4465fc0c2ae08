/*
 * Drives the main form through its controls on the UI thread and reads the settings file back
 * after each change, so every check also proves the change was saved at once. AnswerLevel queues
 * the reply to the "Add Level" dialogue and must run before the click that opens it. The
 * main-settings test restores the values later tests rely on, and the levels test adds, refuses
 * and deletes entries in both level lists.
 */
using System.Linq;
using Xunit;

namespace SelloutBits.Tests
{
    public partial class Jobs
    {
        /// <summary>
        /// The handler fills starting bits, maximum bits and seconds from the arguments, then
        /// presses OK so the form receives the new level.
        /// </summary>
        private static void AnswerLevel(int bits, int maxBits, long seconds)
        {
            App.Answer("Add Level", f =>
            {
                var d = (AddLevelDialogue)f;
                d.BitsNUD.Value = bits;
                d.MaxBitsNUD.Value = maxBits;
                d.SecondsNUD.Value = seconds;
                d.OKBtn.PerformClick();
            });
        }

        [Fact]
        public void C_Job02_MainSettingsAreSavedAtOnce()
        {
            var form = App.Form;
            App.Ui(() =>
            {
                form.TimeoutCommandTxt.Text = "!bonk";
                form.VIPCommandTxt.Text = "!crown";
                form.TimeoutEnabledCB.Checked = false;
                form.ModsExemptTimeoutCB.Checked = true;
                form.VIPEnabledCB.Checked = false;
                form.VIPToggleCB.Checked = true;
            });
            var saved = SavedSettings();
            Assert.Equal("!bonk", (string)saved["TimeoutCommand"]);
            Assert.Equal("!crown", (string)saved["VIPCommand"]);
            Assert.False((bool)saved["TimeoutEnabled"]);
            Assert.True((bool)saved["ModsExemptTimeout"]);
            Assert.False((bool)saved["VIPEnabled"]);
            Assert.True((bool)saved["VIPToggle"]);
            // Puts back the values the other tests expect; without this they would meet "!bonk"
            // and disabled commands.
            App.Ui(() =>
            {
                form.TimeoutCommandTxt.Text = "!timeout";
                form.VIPCommandTxt.Text = "!vip";
                form.TimeoutEnabledCB.Checked = true;
                form.ModsExemptTimeoutCB.Checked = false;
                form.VIPEnabledCB.Checked = true;
                form.VIPToggleCB.Checked = false;
            });
        }

        [Fact]
        public void C_Job03_LevelsAddRefuseDuplicateDelete()
        {
            App.Login();
            var form = App.Form;
            AnswerLevel(250, 250, 45);
            App.Ui(() => form.TimeoutLevelAddBtn.PerformClick());
            Assert.Contains("250 - 250 bits: 45 seconds", Items(form.TimeoutLevelsLB));
            Assert.Contains(SavedSettings()["TimeoutLevels"], x => (int)x["Bits"] == 250 && (long)x["Seconds"] == 45);

            // Drops the dialogues gathered so far, so the next check sees only those raised by the
            // refused add.
            App.TakeDialogs();
            // Same starting amount of 250 as the level just added, with a different maximum and
            // length; the form refuses it because the starting amount repeats.
            AnswerLevel(250, 300, 99);
            App.Ui(() => form.TimeoutLevelAddBtn.PerformClick());
            Assert.Contains(App.TakeDialogs(), x => x.StartsWith("Error adding level"));
            Assert.DoesNotContain("250 - 300 bits: 99 seconds", Items(form.TimeoutLevelsLB));

            AnswerLevel(77, 88, 5);
            App.Ui(() => form.VIPLevelAddBtn.PerformClick());
            Assert.Contains("77 - 88 bits: 5 seconds", Items(form.VIPLevelsLB));

            // The list box holds BitLevel objects shown through their text, so the item is found
            // by its Bits value rather than by its text.
            App.Ui(() => form.TimeoutLevelsLB.SelectedItem = form.TimeoutLevelsLB.Items.Cast<BitLevel>().First(x => x.Bits == 250));
            App.Ui(() => form.TimeoutLevelDelBtn.PerformClick());
            App.Ui(() => form.VIPLevelsLB.SelectedItem = form.VIPLevelsLB.Items.Cast<BitLevel>().First(x => x.Bits == 77));
            App.Ui(() => form.VIPLevelDelBtn.PerformClick());
            Assert.DoesNotContain("250 - 250 bits: 45 seconds", Items(form.TimeoutLevelsLB));
            Assert.DoesNotContain("77 - 88 bits: 5 seconds", Items(form.VIPLevelsLB));
            Assert.DoesNotContain(SavedSettings()["TimeoutLevels"], x => (int)x["Bits"] == 250);
        }
    }
}
