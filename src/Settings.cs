/*
 * Holds the program's persisted options: window placement, an OAuth string, VIP and timeout
 * bit-level tables, and emote-only, subscription, community VIP, immunity and reward settings. It
 * reads and writes them as JSON at one fixed per-user path through JsonSettings. The constructor
 * sets every instance property, taking window placement from Globals.INSTANCE, so that object must
 * exist first. Load reads the file, moves a minimized-window position back on screen, strips
 * invalid and duplicate bit levels, and seeds default tables when both are empty. On any exception
 * Load reports through Globals.HandleError and returns a freshly constructed instance instead.
 * Save writes the current object back and reports success as a bool.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelloutBits
{

    /// <summary>
    /// Each option is a private field behind a plain get/set property with no validation or change
    /// notification. Values set by callers or by deserialization are stored exactly as given, and
    /// only Load adjusts some of them afterward.
    /// </summary>
    public class Settings
    {


        /// <summary>
        /// Resolved once, when the type is first used, from the current user's roaming
        /// application-data folder plus SelloutBits\Settings.json, joined with a Windows backslash
        /// separator. Load and Save both reach it through SettingsFile, which has no setter, so
        /// every instance shares this one path.
        /// </summary>
        private static string _SettingsFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"SelloutBits\Settings.json");
        /// <summary>
        /// Window position. The constructor copies it from Globals.INSTANCE. Windows reports a
        /// minimized window's position as -32000, -32000, and Load replaces that exact pair with
        /// the Globals.INSTANCE location so the form does not reopen off screen.
        /// </summary>
        private Point _Location;

        public Point Location
        {
            get
            {
                return _Location;
            }

            set
            {
                _Location = value;
            }
        }

        private Size _Size;

        public Size Size
        {
            get
            {
                return _Size;
            }

            set
            {
                _Size = value;
            }
        }

        /// <summary>
        /// Seeded from Globals.INSTANCE in the constructor, together with Location and Size.
        /// </summary>
        private FormWindowState _WindowState;

        public FormWindowState WindowState
        {
            get
            {
                return _WindowState;
            }

            set
            {
                _WindowState = value;
            }
        }

        /// <summary>
        /// Starts as an empty string, and nothing in this class checks or alters it before Save.
        /// </summary>
        private string _OAuth;

        public string OAuth
        {
            get
            {
                return _OAuth;
            }

            set
            {
                _OAuth = value;
            }
        }

        private string _VIPCommand;

        public string VIPCommand
        {
            get
            {
                return _VIPCommand;
            }

            set
            {
                _VIPCommand = value;
            }
        }

        private bool _VIPEnabled;

        public bool VIPEnabled
        {
            get
            {
                return _VIPEnabled;
            }

            set
            {
                _VIPEnabled = value;
            }
        }

        private bool _VIPToggle;

        public bool VIPToggle
        {
            get
            {
                return _VIPToggle;
            }

            set
            {
                _VIPToggle = value;
            }
        }

        /// <summary>
        /// Bit levels for the VIP feature. Load drops entries with a zero Bits, MaxBits or Seconds,
        /// and also drops any entry whose Bits repeats one that comes earlier in the list.
        /// </summary>
        private List<BitLevel> _VIPLevels;

        public List<BitLevel> VIPLevels
        {
            get
            {
                return _VIPLevels;
            }

            set
            {
                _VIPLevels = value;
            }
        }

        private string _TimeoutCommand;

        public string TimeoutCommand
        {
            get
            {
                return _TimeoutCommand;
            }

            set
            {
                _TimeoutCommand = value;
            }
        }

        private bool _TimeoutEnabled;

        public bool TimeoutEnabled
        {
            get
            {
                return _TimeoutEnabled;
            }

            set
            {
                _TimeoutEnabled = value;
            }
        }

        /// <summary>
        /// Load cleans this list with the same rules as VIPLevels. If both lists end up empty, Load
        /// seeds five default timeout levels and four VIP levels.
        /// </summary>
        private List<BitLevel> _TimeoutLevels;

        public List<BitLevel> TimeoutLevels
        {
            get
            {
                return _TimeoutLevels;
            }

            set
            {
                _TimeoutLevels = value;
            }
        }

        private bool _ModsExemptTimeout;

        public bool ModsExemptTimeout
        {
            get
            {
                return _ModsExemptTimeout;
            }

            set
            {
                _ModsExemptTimeout = value;
            }
        }

        /// <summary>
        /// Keyed by string with a DateTime per entry. The constructor creates an empty instance
        /// here, as it does for VIPUsers and RemovedVIPUsers.
        /// </summary>
        private Dictionary<string, DateTime> _BannedMods;

        public Dictionary<string, DateTime> BannedMods
        {
            get
            {
                return _BannedMods;
            }

            set
            {
                _BannedMods = value;
            }
        }

        private Dictionary<string, DateTime> _VIPUsers;

        public Dictionary<string, DateTime> VIPUsers
        {
            get
            {
                return _VIPUsers;
            }

            set
            {
                _VIPUsers = value;
            }
        }

        private Dictionary<string, DateTime> _RemovedVIPUsers;

        public Dictionary<string, DateTime> RemovedVIPUsers
        {
            get
            {
                return _RemovedVIPUsers;
            }

            set
            {
                _RemovedVIPUsers = value;
            }
        }

        private List<string> _ExcludedUsers;

        public List<string> ExcludedUsers
        {
            get
            {
                return _ExcludedUsers;
            }

            set
            {
                _ExcludedUsers = value;
            }
        }

        private bool _EmoteOnlyEnabled;

        public bool EmoteOnlyEnabled
        {
            get
            {
                return _EmoteOnlyEnabled;
            }

            set
            {
                _EmoteOnlyEnabled = value;
            }
        }

        private int _EmoteChanceX;

        public int EmoteChanceX
        {
            get
            {
                return _EmoteChanceX;
            }

            set
            {
                _EmoteChanceX = value;
            }
        }

        private int _EmoteChanceY;

        public int EmoteChanceY
        {
            get
            {
                return _EmoteChanceY;
            }

            set
            {
                _EmoteChanceY = value;
            }
        }

        private bool _EmoteChanceSubs;

        public bool EmoteChanceSubs
        {
            get
            {
                return _EmoteChanceSubs;
            }

            set
            {
                _EmoteChanceSubs = value;
            }
        }

        private string _EmoteOnlyChatMessage;

        public string EmoteOnlyChatMessage
        {
            get
            {
                return _EmoteOnlyChatMessage;
            }

            set
            {
                _EmoteOnlyChatMessage = value;
            }
        }

        private int _EmoteOnlyLength;

        public int EmoteOnlyLength
        {
            get
            {
                return _EmoteOnlyLength;
            }

            set
            {
                _EmoteOnlyLength = value;
            }
        }

        private int _EmoteOnlyMinimumBits;

        public int EmoteOnlyMinimumBits
        {
            get
            {
                return _EmoteOnlyMinimumBits;
            }

            set
            {
                _EmoteOnlyMinimumBits = value;
            }
        }

        /// <summary>
        /// Nullable, and the constructor leaves both this and SubscriberOnlyTimeout as null.
        /// </summary>
        private DateTime? _EmoteOnlyTimeout;

        public DateTime? EmoteOnlyTimeout
        {
            get
            {
                return _EmoteOnlyTimeout;
            }

            set
            {
                _EmoteOnlyTimeout = value;
            }
        }

        private DateTime? _SubscriberOnlyTimeout;

        public DateTime? SubscriberOnlyTimeout
        {
            get
            {
                return _SubscriberOnlyTimeout;
            }

            set
            {
                _SubscriberOnlyTimeout = value;
            }
        }

        private bool _VIPForSubEnabled;

        public bool VIPForSubEnabled
        {
            get
            {
                return _VIPForSubEnabled;
            }

            set
            {
                _VIPForSubEnabled = value;
            }
        }

        private int _T1SubLength;

        public int T1SubLength
        {
            get
            {
                return _T1SubLength;
            }

            set
            {
                _T1SubLength = value;
            }
        }

        private int _T2SubLength;

        public int T2SubLength
        {
            get
            {
                return _T2SubLength;
            }

            set
            {
                _T2SubLength = value;
            }
        }

        private int _T3SubLength;

        public int T3SubLength
        {
            get
            {
                return _T3SubLength;
            }

            set
            {
                _T3SubLength = value;
            }
        }

        private int _T1GiftSubLength;

        public int T1GiftSubLength
        {
            get
            {
                return _T1GiftSubLength;
            }

            set
            {
                _T1GiftSubLength = value;
            }
        }

        private int _T2GiftSubLength;

        public int T2GiftSubLength
        {
            get
            {
                return _T2GiftSubLength;
            }

            set
            {
                _T2GiftSubLength = value;
            }
        }

        private int _T3GiftSubLength;

        public int T3GiftSubLength
        {
            get
            {
                return _T3GiftSubLength;
            }

            set
            {
                _T3GiftSubLength = value;
            }
        }

        private bool _VIPForSubIsTimeout;

        public bool VIPForSubIsTimeout
        {
            get
            {
                return _VIPForSubIsTimeout;
            }

            set
            {
                _VIPForSubIsTimeout = value;
            }
        }

        private bool _SubRewardGiftedIsRecipient;

        public bool SubRewardGiftedIsRecipient
        {
            get
            {
                return _SubRewardGiftedIsRecipient;
            }

            set
            {
                _SubRewardGiftedIsRecipient = value;
            }
        }

        private bool _CommunityVIPEnabled;

        public bool CommunityVIPEnabled
        {
            get
            {
                return _CommunityVIPEnabled;
            }

            set
            {
                _CommunityVIPEnabled = value;
            }
        }

        private int _CommunityVIPMax;

        public int CommunityVIPMax
        {
            get
            {
                return _CommunityVIPMax;
            }

            set
            {
                _CommunityVIPMax = value;
            }
        }

        private bool _CommunityVIPSendMessage;

        public bool CommunityVIPSendMessage
        {
            get
            {
                return _CommunityVIPSendMessage;
            }

            set
            {
                _CommunityVIPSendMessage = value;
            }
        }

        private bool _TimeoutImmunityEnabled;

        public bool TimeoutImmunityEnabled
        {
            get
            {
                return _TimeoutImmunityEnabled;
            }

            set
            {
                _TimeoutImmunityEnabled = value;
            }
        }

        private string _TimeoutImmunityCommand;

        public string TimeoutImmunityCommand
        {
            get
            {
                return _TimeoutImmunityCommand;
            }

            set
            {
                _TimeoutImmunityCommand = value;
            }
        }
        private bool _TimeoutImmunityGifting;

        public bool TimeoutImmunityGifting
        {
            get
            {
                return _TimeoutImmunityGifting;
            }

            set
            {
                _TimeoutImmunityGifting = value;
            }
        }

        private bool _TimeoutImmunitySendPurchaseMessage;

        public bool TimeoutImmunitySendPurchaseMessage
        {
            get
            {
                return _TimeoutImmunitySendPurchaseMessage;
            }

            set
            {
                _TimeoutImmunitySendPurchaseMessage = value;
            }
        }

        private bool _TimeoutImmunitySendUpdateMessage;

        public bool TimeoutImmunitySendUpdateMessage
        {
            get
            {
                return _TimeoutImmunitySendUpdateMessage;
            }

            set
            {
                _TimeoutImmunitySendUpdateMessage = value;
            }
        }

        /// <summary>
        /// Unlike the other per-user dictionaries, this one holds long values rather than DateTime.
        /// The constructor creates it empty.
        /// </summary>
        private Dictionary<string, long> _ImmuneUsers;

        public Dictionary<string, long> ImmuneUsers
        {
            get
            {
                return _ImmuneUsers;
            }

            set
            {
                _ImmuneUsers = value;
            }
        }

        private bool _RewardVIPEnabled;

        public bool RewardVIPEnabled
        {
            get
            {
                return _RewardVIPEnabled;
            }

            set
            {
                _RewardVIPEnabled = value;
            }
        }
        
        /// <summary>
        /// Holds long values keyed by string. This and the other three Reward*Levels dictionaries
        /// start empty, and Load neither cleans nor seeds them, unlike the bit-level lists.
        /// </summary>
        private Dictionary<string, long> _RewardVIPLevels;

        public Dictionary<string, long> RewardVIPLevels
        {
            get
            {
                return _RewardVIPLevels;
            }

            set
            {
                _RewardVIPLevels = value;
            }
        }

        private bool _RewardTimeoutEnabled;

        public bool RewardTimeoutEnabled
        {
            get
            {
                return _RewardTimeoutEnabled;
            }

            set
            {
                _RewardTimeoutEnabled = value;
            }
        }

        private Dictionary<string, long> _RewardTimeoutLevels;

        public Dictionary<string, long> RewardTimeoutLevels
        {
            get
            {
                return _RewardTimeoutLevels;
            }

            set
            {
                _RewardTimeoutLevels = value;
            }
        }

        private bool _RewardEmoteOnlyEnabled;

        public bool RewardEmoteOnlyEnabled
        {
            get
            {
                return _RewardEmoteOnlyEnabled;
            }

            set
            {
                _RewardEmoteOnlyEnabled = value;
            }
        }

        private Dictionary<string, long> _RewardEmoteOnlyLevels;

        public Dictionary<string, long> RewardEmoteOnlyLevels
        {
            get
            {
                return _RewardEmoteOnlyLevels;
            }

            set
            {
                _RewardEmoteOnlyLevels = value;
            }
        }

        private bool _RewardSubscriberOnlyEnabled;

        public bool RewardSubscriberOnlyEnabled
        {
            get
            {
                return _RewardSubscriberOnlyEnabled;
            }

            set
            {
                _RewardSubscriberOnlyEnabled = value;
            }
        }

        private Dictionary<string, long> _RewardSubscriberOnlyLevels;

        public Dictionary<string, long> RewardSubscriberOnlyLevels
        {
            get
            {
                return _RewardSubscriberOnlyLevels;
            }

            set
            {
                _RewardSubscriberOnlyLevels = value;
            }
        }
        /// <summary>
        /// Gives read-only static access to the path computed once in _SettingsFile.
        /// </summary>
        public static string SettingsFile
        {
            get
            {
                return _SettingsFile;
            }
        }

        /// <summary>
        /// Builds a complete default configuration. It reads Globals.INSTANCE, so if that is null
        /// this constructor throws. Load calls it outside its try block, so such an exception would
        /// leave Load as well.
        /// </summary>
        public Settings()
        {
            // The collections are created first so that none of the per-user lists or dictionaries
            // is null on a new instance.
            BannedMods = new Dictionary<string, DateTime>();
            VIPUsers = new Dictionary<string, DateTime>();
            RemovedVIPUsers = new Dictionary<string, DateTime>();
            ExcludedUsers = new List<string>();
            ImmuneUsers = new Dictionary<string, long>();

            Location = Globals.INSTANCE.Location;
            Size = Globals.INSTANCE.Size;
            WindowState = Globals.INSTANCE.WindowState;
            // Chat defaults follow: the VIP and timeout commands are enabled and the VIP toggle is
            // off.
            OAuth = "";
            VIPCommand = "!vip";
            VIPEnabled = true;
            VIPToggle = false;
            VIPLevels = new List<BitLevel>();
            TimeoutCommand = "!timeout";
            TimeoutEnabled = true;
            TimeoutLevels = new List<BitLevel>();
            ModsExemptTimeout = false;
            EmoteOnlyEnabled = false;
            // This class applies no range checks to the two EmoteChance numbers or to
            // EmoteOnlyLength and EmoteOnlyMinimumBits below. They are only stored.
            EmoteChanceX = 1;
            EmoteChanceY = 8192;
            EmoteChanceSubs = true;
            EmoteOnlyChatMessage = string.Empty;
            EmoteOnlyLength = 300;
            EmoteOnlyMinimumBits = 100;
            EmoteOnlyTimeout = null;
            SubscriberOnlyTimeout = null;
            VIPForSubEnabled = false;
            // Paid subscription lengths default to 0 for all three tiers, while the gifted ones
            // default to 60, 120 and 300 for tiers one to three.
            T1SubLength = 0;
            T2SubLength = 0;
            T3SubLength = 0;
            T1GiftSubLength = 60;
            T2GiftSubLength = 120;
            T3GiftSubLength = 300;
            VIPForSubIsTimeout = false;
            SubRewardGiftedIsRecipient = false;
            CommunityVIPEnabled = false;
            // Community VIP defaults to off, with CommunityVIPMax at 20 and messaging on.
            CommunityVIPMax = 20;
            CommunityVIPSendMessage = true;
            // Immunity defaults to off under the !immunity command, with gifting and both message
            // options on.
            TimeoutImmunityEnabled = false;
            TimeoutImmunityCommand = "!immunity";
            TimeoutImmunityGifting = true;
            TimeoutImmunitySendPurchaseMessage = true;
            TimeoutImmunitySendUpdateMessage = true;
            // Every reward feature starts disabled, each with an empty level dictionary.
            RewardVIPEnabled = false;
            RewardVIPLevels = new Dictionary<string, long>();
            RewardTimeoutEnabled = false;
            RewardTimeoutLevels = new Dictionary<string, long>();
            RewardEmoteOnlyEnabled = false;
            RewardEmoteOnlyLevels = new Dictionary<string, long>();
            RewardSubscriberOnlyEnabled = false;
            RewardSubscriberOnlyLevels = new Dictionary<string, long>();
        }

        /// <summary>
        /// Reads the file, then normalizes the window position and the two bit-level tables in
        /// place before returning them. Any exception in these steps is reported through
        /// Globals.HandleError and replaced by a default instance. That includes one from a missing
        /// or malformed file, if JsonSettings throws for it.
        /// </summary>
        public static Settings Load()
        {
            try
            {
                // If this returns null, reading Location on the next statement throws and control
                // moves to the catch. A null result therefore still ends in defaults.
                Settings settings = JsonSettings.Load<Settings>(SettingsFile, true);

                // reset if off screen
                if (settings.Location.X == -32000 && settings.Location.Y == -32000)
                    settings.Location = Globals.INSTANCE.Location;

                // remove duplicates and invalid settings
                for (int i = settings.TimeoutLevels.Count - 1; i >= 0; i--)
                {
                    // The loop walks backward so that RemoveAt does not shift the indices still to
                    // be visited. An entry with a zero Bits, MaxBits or Seconds is dropped. The
                    // non-short-circuit | evaluates all three comparisons, which gives the same
                    // result as || here.
                    if (settings.TimeoutLevels[i].Bits == 0 | settings.TimeoutLevels[i].MaxBits == 0 | settings.TimeoutLevels[i].Seconds == 0L)
                    {
                        settings.TimeoutLevels.RemoveAt(i);
                        continue;
                    }
                    // Compares the entry at i with every other remaining entry. Indices above i
                    // have already been checked and kept, so a match removes the later copy.
                    // Example: for Bits values [100, 100], at i = 1 the scan finds j = 0 with 100,
                    // so index 1 goes and the first entry stays.
                    for (int j = settings.TimeoutLevels.Count - 1; j >= 0; j--)
                    {
                        // The i != j guard stops an entry from matching itself. Only Bits is
                        // compared, so two levels with equal Bits but different MaxBits or Seconds
                        // still count as duplicates.
                        if (i != j && settings.TimeoutLevels[i].Bits == settings.TimeoutLevels[j].Bits)
                        {
                            settings.TimeoutLevels.RemoveAt(i);
                            // After RemoveAt(i), the index i no longer names the entry that was
                            // checked, so the inner scan must stop here. The outer loop then moves
                            // on to i - 1.
                            break;
                        }
                    }
                }

                // Applies the same cleanup to VIPLevels: a backward walk that drops zero-valued
                // entries, then drops any entry whose Bits matches another remaining entry.
                for (int i = settings.VIPLevels.Count - 1; i >= 0; i--)
                {
                    if (settings.VIPLevels[i].Bits == 0 | settings.VIPLevels[i].MaxBits == 0 | settings.VIPLevels[i].Seconds == 0L)
                    {
                        settings.VIPLevels.RemoveAt(i);
                        continue;
                    }
                    // Same duplicate scan as for TimeoutLevels, so the earliest entry with a given
                    // Bits is the one kept.
                    for (int j = settings.VIPLevels.Count - 1; j >= 0; j--)
                    {
                        if (i != j && settings.VIPLevels[i].Bits == settings.VIPLevels[j].Bits)
                        {
                            settings.VIPLevels.RemoveAt(i);
                            break;
                        }
                    }
                }

                // populate for first run
                if (settings.TimeoutLevels.Count == 0 && settings.VIPLevels.Count == 0)
                {
                    // Seeding runs only when both tables are empty after cleanup, so emptying just
                    // one of them survives a reload. The VIP table gets four levels and the
                    // timeout table five. Each BitLevel is built from three numbers whose meaning
                    // is set by the BitLevel constructor.
                    settings.VIPLevels.Add(new BitLevel(100, 499, 60));
                    settings.VIPLevels.Add(new BitLevel(500, 999, 300));
                    settings.VIPLevels.Add(new BitLevel(1000, 9999, 600));
                    settings.VIPLevels.Add(new BitLevel(10000, 999999, 86400));
                    // The timeout defaults begin with an extra level below the VIP table's first
                    // one, which is why this table has five entries against four.
                    settings.TimeoutLevels.Add(new BitLevel(69, 99, 1));
                    settings.TimeoutLevels.Add(new BitLevel(100, 499, 30));
                    settings.TimeoutLevels.Add(new BitLevel(500, 999, 60));
                    settings.TimeoutLevels.Add(new BitLevel(1000, 9999, 300));
                    settings.TimeoutLevels.Add(new BitLevel(10000, 999999, 3600));
                }
                
                // Reached only when every step above succeeded. The normalized object is not
                // written back, so the file keeps its old content until Save is called.
                return settings;
            }
            catch (Exception ex)
            {
                // The error is reported with the method name as context and then swallowed.
                // Callers therefore receive an object rather than an exception, as long as the
                // fallback constructor itself does not throw.
                Globals.HandleError(ex, "Settings.Load");
            }

            // This is the fallback path. Unlike the success path, VIPLevels and TimeoutLevels are
            // not seeded here, so both are empty on the returned object.
            return new Settings();
        }

        /// <summary>
        /// Writes this instance to SettingsFile and returns JsonSettings.Save's own result, or
        /// false if that call throws.
        /// </summary>
        public bool Save()
        {
            try
            {
                // Uses the same shared path and the same true argument as Load.
                return JsonSettings.Save(this, SettingsFile, true);
            }
            catch (Exception ex)
            {
                // Errors are reported rather than rethrown, so a caller can detect a failure only
                // through the false return value.
                Globals.HandleError(ex, "Settings.Save");
            }

            return false;
        }
    }

}
