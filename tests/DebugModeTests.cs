using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace SelloutBits.Tests
{
    public partial class Jobs
    {
        private static string XDoTool(string arguments)
        {
            var p = Process.Start(new ProcessStartInfo("timeout", "20 xdotool " + arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        /// <summary>
        /// Clicks at a point measured from the window's right or bottom edge where negative.
        /// </summary>
        private static void ClickIn(string windowName, int x, int y)
        {
            // The newest window of that name: the program's, not this test run's own.
            string window = "";
            for (int i = 0; i < 100 && window == ""; i++, Thread.Sleep(200))
                window = XDoTool("search --name " + windowName).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault() ?? "";
            // The window is there before the form has finished loading.
            Thread.Sleep(2000);
            var geometry = XDoTool("getwindowgeometry --shell " + window).Split('\n').Where(l => l.Contains("=")).ToDictionary(l => l.Split('=')[0], l => int.Parse(l.Split('=')[1]));
            XDoTool($"mousemove --window {window} {(x < 0 ? geometry["WIDTH"] + x : x)} {(y < 0 ? geometry["HEIGHT"] + y : y)}");
            Thread.Sleep(300);
            XDoTool("click 1");
        }

        /// <summary>
        /// The built program, started as its users start it with a "debug" argument, logs in to
        /// the developer's channel and carries out no timeout or VIP.
        /// </summary>
        [Fact]
        public void C_Job22_DebugArgumentUsesDevelopersChannel()
        {
            string dir = Path.Combine(App.ConfigHome, "debug");
            Directory.CreateDirectory(Path.Combine(dir, "SelloutBits"));
            File.WriteAllText(Path.Combine(dir, "SelloutBits", "Settings.json"), "{\"OAuth\":\"oauth:melraviktoken\"}");
            string data = Path.Combine(dir, "twitch.json");
            File.WriteAllText(data, File.ReadAllText(Path.Combine(StandIn.Root, "stubs", "twitch", "twitch.json")).Replace("\"channel\": \"streamer\"", "\"channel\": \"melravik\""));
            using (var twitch = StandIn.Start(data))
            {
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelloutBits.exe") + "\" debug") { UseShellExecute = false };
                start.EnvironmentVariables["XDG_CONFIG_HOME"] = dir;
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                foreach (var kv in twitch.Addresses())
                    start.EnvironmentVariables[kv.Key] = kv.Value;
                var program = Process.Start(start);
                try
                {
                    // The first click only brings the window forward.
                    ClickIn("^Sellout", 100, 29);
                    ClickIn("^Sellout", -43, 29);
                    ClickIn("^Logged", -50, -20);
                    twitch.WaitFor(0, "JOIN #melravik", 20000);
                    int mark = twitch.Mark();
                    twitch.Send("chat subsam Cheer100 !timeout @viewvin");
                    twitch.Send("chat subsam Cheer500 !vip @folfay");
                    Thread.Sleep(3000);
                    Assert.DoesNotContain(twitch.Since(mark), x => x.Contains(":/timeout") || x.Contains(":/vip"));
                }
                finally
                {
                    program.Kill();
                }
            }
        }
    }
}
