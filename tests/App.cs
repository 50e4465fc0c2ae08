using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SelloutBits.Tests
{
    /// <summary>
    /// The program as its users run it, once for the whole test run: Globals keeps the first main
    /// window it sees, so every test drives the same FrmMain on its own UI thread, with the
    /// settings in a temporary folder and the Twitch stand-in from stubs/twitch on 127.0.0.1.
    /// </summary>
    public static class App
    {
        public static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "sellout-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string SettingsFolder = Path.Combine(ConfigHome, "SelloutBits");
        public static readonly StandIn Twitch;
        public static readonly FrmMain Form;

        private static readonly List<KeyValuePair<string, Action<Form>>> answers = new List<KeyValuePair<string, Action<Form>>>();
        public static readonly List<string> Dialogs = new List<string>();

        static App()
        {
            Directory.CreateDirectory(ConfigHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
            // The old-style Settings.json in the working folder, which the start moves.
            Directory.SetCurrentDirectory(ConfigHome);
            File.WriteAllText("Settings.json", "{\"EmoteOnlyChatMessage\":\"moved\",\"Location\":\"123, 45\"}");
            Twitch = StandIn.Start(null);
            Twitch.PointProgramAtIt();
            FrmMain form = null;
            var ready = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                form = new FrmMain();
                form.Shown += (s, e) => ready.Set();
                var timer = new System.Windows.Forms.Timer() { Interval = 50 };
                timer.Tick += (s, e) => AnswerDialogs(form);
                timer.Start();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            if (!ready.WaitOne(30000))
                throw new TimeoutException("the main window did not open");
            Form = form;
        }

        /// <summary>
        /// Runs on the window's thread. A dialog opened meanwhile is answered by the UI timer.
        /// </summary>
        public static void Ui(Action action)
        {
            Form.Invoke(action);
        }

        public static T Ui<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        /// <summary>
        /// The next modal window whose caption starts with this text gets this answer.
        /// </summary>
        public static void Answer(string caption, Action<Form> answer)
        {
            lock (answers)
                answers.Add(new KeyValuePair<string, Action<Form>>(caption, answer));
        }

        /// <summary>
        /// Every modal window is written down as "caption: text" and closed, with the registered
        /// answer where there is one, so no test is left waiting on a message box.
        /// </summary>
        private static void AnswerDialogs(FrmMain main)
        {
            foreach (var f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible || f.Tag as string == "answered")
                    continue;
                f.Tag = "answered";
                var textField = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                lock (Dialogs)
                    Dialogs.Add(f.Text + ": " + (textField != null ? textField.GetValue(f) : ""));
                Action<Form> answer = null;
                lock (answers)
                {
                    int i = answers.FindIndex(x => f.Text.StartsWith(x.Key));
                    if (i >= 0)
                    {
                        answer = answers[i].Value;
                        answers.RemoveAt(i);
                    }
                }
                if (answer != null)
                    answer(f);
                else
                    f.Close();
            }
        }

        public static List<string> TakeDialogs()
        {
            lock (Dialogs)
            {
                var l = Dialogs.ToList();
                Dialogs.Clear();
                return l;
            }
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < milliseconds)
            {
                if (Ui(condition))
                    return true;
                Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>
        /// Logs in once with the broadcaster's token from the main window, as a person would.
        /// </summary>
        public static void Login()
        {
            if (Ui(() => Form.Bot != null))
                return;
            int mark = Twitch.Mark();
            Ui(() => Form.OAuthTxt.Text = "streamertoken");
            Answer("Logged in", f => f.Close());
            Ui(() => Form.LoginBtn.PerformClick());
            Twitch.WaitFor(mark, "PRIVMSG #streamer :.vips");
            Twitch.WaitFor(mark, "pubsub< {");
        }
    }

    /// <summary>
    /// The stand-in for Twitch as a process: its console is written to, and what it prints is
    /// read back to see what the program sent.
    /// </summary>
    public class StandIn : IDisposable
    {
        private readonly Process process;
        private readonly List<string> lines = new List<string>();
        public readonly int IrcPort, HttpPort;

        public static string Root
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "twitch")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        private StandIn(string dataFile)
        {
            IrcPort = FreePort();
            HttpPort = FreePort();
            string dll = Path.Combine(Root, "stubs", "twitch", "bin", "Release", "net10.0", "TwitchStandIn.dll");
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" {IrcPort} {HttpPort}" + (dataFile == null ? "" : $" \"{dataFile}\""))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = System.Text.Encoding.UTF8
            });
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            WaitFor(0, "listening:");
        }

        public static StandIn Start(string dataFile)
        {
            return new StandIn(dataFile);
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void PointProgramAtIt()
        {
            foreach (var kv in Addresses())
                Environment.SetEnvironmentVariable(kv.Key, kv.Value);
        }

        public Dictionary<string, string> Addresses()
        {
            return new Dictionary<string, string>
            {
                ["TWITCH_IRC"] = "irc://127.0.0.1:" + IrcPort,
                ["TWITCH_ID"] = "http://127.0.0.1:" + HttpPort,
                ["TWITCH_API"] = "http://127.0.0.1:" + HttpPort,
                ["TWITCH_TMI"] = "http://127.0.0.1:" + HttpPort,
                ["TWITCH_PUBSUB"] = "ws://127.0.0.1:" + HttpPort + "/pubsub"
            };
        }

        public void Send(string command)
        {
            process.StandardInput.WriteLine(command);
            process.StandardInput.Flush();
        }

        public int Mark()
        {
            lock (lines)
                return lines.Count;
        }

        public List<string> Since(int mark)
        {
            lock (lines)
                return lines.Skip(mark).ToList();
        }

        /// <summary>
        /// The first line printed since the mark that holds the text; fails the test when none
        /// comes within the time.
        /// </summary>
        public string WaitFor(int mark, string text, int milliseconds = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < milliseconds)
            {
                var line = Since(mark).FirstOrDefault(x => x.Contains(text));
                if (line != null)
                    return line;
                Thread.Sleep(50);
            }
            throw new Xunit.Sdk.XunitException("the stand-in never printed \"" + text + "\"; it printed:\n" + string.Join("\n", Since(mark)));
        }

        public void Dispose()
        {
            try
            {
                process.Kill();
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Tests run in the order of their names, since they share one window and, from the B_ test
    /// on, one login: A_ before any login, B_ the login, C_ after it.
    /// </summary>
    public class ByName : ITestCaseOrderer
    {
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
        {
            return testCases.OrderBy(x => x.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }
}
