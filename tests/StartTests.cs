using System.IO;
using System.Linq;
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
            return App.Ui(() => lb.Items.Cast<object>().Select(x => x.ToString()).ToArray());
        }

        private static JObject SavedSettings()
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(App.SettingsFolder, "Settings.json")));
        }

        [Fact]
        public void A_Job01_StartSeedsLevelsAndMovesOldSettings()
        {
            var form = App.Form;
            Assert.True(App.Ui(() => form.Visible));
            Assert.Equal(new[] { "69 - 99 bits: 1 second", "100 - 499 bits: 30 seconds", "500 - 999 bits: 60 seconds", "1000 - 9999 bits: 300 seconds", "10000 - 999999 bits: 3600 seconds" }, Items(form.TimeoutLevelsLB));
            Assert.Equal(new[] { "100 - 499 bits: 60 seconds", "500 - 999 bits: 300 seconds", "1000 - 9999 bits: 600 seconds", "10000 - 999999 bits: 86400 seconds" }, Items(form.VIPLevelsLB));
            // The old file in the working folder was moved, and its setting kept.
            Assert.False(File.Exists(Path.Combine(App.ConfigHome, "Settings.json")));
            Assert.Equal("moved", (string)SavedSettings()["EmoteOnlyChatMessage"]);
        }
    }
}
