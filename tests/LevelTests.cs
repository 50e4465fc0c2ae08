using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SelloutBits.Tests
{
    public partial class Jobs
    {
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
        public void C_Job03_LevelsAddRefuseDuplicateDelete()
        {
            App.Login();
            var form = App.Form;
            AnswerLevel(250, 250, 45);
            App.Ui(() => form.TimeoutLevelAddBtn.PerformClick());
            Assert.Contains("250 - 250 bits: 45 seconds", Items(form.TimeoutLevelsLB));
            Assert.Contains(SavedSettings()["TimeoutLevels"], x => (int)x["Bits"] == 250 && (long)x["Seconds"] == 45);

            App.TakeDialogs();
            AnswerLevel(250, 300, 99);
            App.Ui(() => form.TimeoutLevelAddBtn.PerformClick());
            Assert.Contains(App.TakeDialogs(), x => x.StartsWith("Error adding level"));
            Assert.DoesNotContain("250 - 300 bits: 99 seconds", Items(form.TimeoutLevelsLB));

            App.Ui(() => form.TimeoutLevelsLB.SelectedItem = form.TimeoutLevelsLB.Items.Cast<BitLevel>().First(x => x.Bits == 250));
            App.Ui(() => form.TimeoutLevelDelBtn.PerformClick());
            Assert.DoesNotContain("250 - 250 bits: 45 seconds", Items(form.TimeoutLevelsLB));
            Assert.DoesNotContain(SavedSettings()["TimeoutLevels"], x => (int)x["Bits"] == 250);
        }
    }
}
