/*
 * Holds process-wide helpers: one registered main form and a way to run delegates on its UI
 * thread, Twitch endpoint addresses, error reporting, case-insensitive string helpers and a shared
 * random source. The static constructor sets the error log path under the user's application-data
 * folder and creates the random generator before any member is used. TryInvoke does nothing until
 * SetInstance has registered a form, and it stops working once that form is disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SelloutBits
{
    internal static class Globals
    {
        static Globals()
        {
            ErrorsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),"SelloutBits\\Errors.txt");
            Rand = new Random();
        }
        private delegate void TryInvokeDelegate(Delegate del);
        public static FrmMain INSTANCE
        {
            get
            {
                return _INSTANCE;
            }
        }
        /// <summary>
        /// The first non-null form stays registered for the life of the process. Later calls do
        /// nothing, even after that form is disposed, and from then on CheckInstance returns false.
        /// </summary>
        public static void SetInstance(FrmMain val)
        {
            if (INSTANCE == null)
            {
                _INSTANCE = val;
            }
        }
        public static bool CheckInstance()
        {
            // Returns false both before SetInstance and once the form is disposed, so TryInvoke
            // can skip calls while the form is closing.
            return INSTANCE != null && !INSTANCE.IsDisposed;
        }
        public static char SOH
        {
            get
            {
                return '\u0001';
            }
        }
        public static string Version
        {
            get
            {
                // Only trailing zero parts are dropped, so 1.0.5.0 reads 1.0.5.
                return Regex.Replace(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion, @"(\.0)+$", "");
            }
        }

        /// <summary>
        /// Runs del with no arguments on the form's thread. If the form is missing or disposed, del
        /// is dropped without an error.
        /// </summary>
        public static void TryInvoke(Delegate del)
        {
            if (CheckInstance())
            {
                if (INSTANCE.InvokeRequired)
                {
                    // Checked again because the form may have been disposed after the first check.
                    if (CheckInstance())
                    {
                        // Invoke calls TryInvoke itself and blocks until it finishes. On the UI
                        // thread that second pass takes the else branch and runs del.
                        INSTANCE.Invoke(new TryInvokeDelegate(TryInvoke), new object[] { del });
                    }
                }
                else
                {
                    // DynamicInvoke wraps any exception thrown by del in a
                    // TargetInvocationException.
                    del.DynamicInvoke();
                }
            }
        }
        private static FrmMain _INSTANCE;

        // The Twitch addresses. Each environment variable, where set, points the program at
        // another server, such as a stand-in on this machine.
        public static string IrcAddress
        {
            get
            {
                return Address("TWITCH_IRC", "irc://irc.chat.twitch.tv:6667");
            }
        }
        public static string IdAddress
        {
            get
            {
                return Address("TWITCH_ID", "https://id.twitch.tv");
            }
        }
        public static string ApiAddress
        {
            get
            {
                return Address("TWITCH_API", "https://api.twitch.tv");
            }
        }
        public static string TmiAddress
        {
            get
            {
                return Address("TWITCH_TMI", "https://tmi.twitch.tv");
            }
        }
        public static string PubSubAddress
        {
            get
            {
                return Address("TWITCH_PUBSUB", "wss://pubsub-edge.twitch.tv");
            }
        }

        /// <summary>
        /// An unset, empty or all-whitespace variable gives the default. A set value loses its
        /// trailing slashes to match the defaults, which have none.
        /// </summary>
        private static string Address(string variable, string defaultAddress)
        {
            string value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrWhiteSpace(value) ? defaultAddress : value.TrimEnd('/');
        }

        private static string _ErrorsFile;

        private static string ErrorsFile
        {
            get
            {
                return _ErrorsFile;
            }
            set
            {
                _ErrorsFile = value;
            }
        }

        /// <summary>
        /// Builds one report from the method name and the exception text, appends it with a
        /// timestamp to the errors file, then shows the same text in a message box. A failure while
        /// writing the log is swallowed, so the box still appears.
        /// </summary>
        public static void HandleError(Exception ex, string method)
        {
            var sb = new StringBuilder("There was an error in \"");
            sb.Append(method);
            sb.Append("\":");
            sb.Append(Environment.NewLine + Environment.NewLine);
            // Splitting on both CR and LF with empty entries removed turns each CRLF into a single
            // break, and the check below also drops lines holding only spaces.
            var lines = ex.ToString().Split(new char[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                if (!string.IsNullOrWhiteSpace(line))
                    sb.AppendLine(line); 
            }

            try
            {
                // The SelloutBits folder is created on the first error that is logged.
                string directoryName = Path.GetDirectoryName(ErrorsFile);
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }

                // Opened in append mode, so reports pile up in the file across runs.
                using (var sw = new StreamWriter(ErrorsFile,true))
                {
                    sw.WriteLine("Error at " + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + ":");
                    sw.WriteLine(sb.ToString());
                    sw.WriteLine(Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
            MessageBox.Show(sb.ToString(),"Error in " + method);
        }

        public static void HandleTaskError(System.Threading.Tasks.Task t)
        {
            // t.Exception is the task's AggregateException, and its text lists each inner
            // exception.
            HandleError(t.Exception, "UnhandledTaskException");
        }

        public static string ReplaceIgnoreCase(string input, string search, string replace)
        {
            // Escaping makes search match literally, and doubling each $ stops the replacement
            // being read as a group reference. For example, replacing "cost" with "$5" in "Cost:
            // COST" gives "$5: $5".
            return Regex.Replace(input, Regex.Escape(search), replace.Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        public static bool EqualsIgnoreCase(string input, string search)
        {
            // Both sides are trimmed before an ordinal case-insensitive comparison, so " Bits "
            // equals "bits".
            return input.Trim().Equals(search.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        public static bool ContainsIgnoreCase(string input, string search)
        {
            // Ordinal matching; an empty search returns true, because IndexOf gives 0.
            return input.IndexOf(search, StringComparison.OrdinalIgnoreCase) > -1;
        }

        private static readonly Random Rand;

        public static int NextRand()
        {
            // Random is not thread-safe, so every draw takes this lock.
            lock (Rand)
            {
                return Rand.Next();
            }
        }

        public static int NextRand(int maxValue)
        {
            lock (Rand)
            {
                return Rand.Next(maxValue);
            }
        }

        /// <summary>
        /// minValue is inclusive and maxValue exclusive, so NextRand(1, 7) gives 1 to 6.
        /// </summary>
        public static int NextRand(int minValue, int maxValue)
        {
            lock (Rand)
            {
                return Rand.Next(minValue, maxValue);
            }
        }
    }
}
