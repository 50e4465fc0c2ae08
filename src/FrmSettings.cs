/*
 * Edits the shared settings object Globals.INSTANCE.S and runs the manual moderation and
 * stream-stats features. Load copies each setting into its control and then sets `loaded`. After
 * that, every control's change handler writes its value back and saves at once. Excluded users are
 * edited through an input box and a list box, and both paths rebuild the list from settings. The
 * Timeout and VIP buttons act on a typed name, or on randomly picked recent chatters when the name
 * is "?", "?N" or "N?". Stream stats are gathered on a background task that updates the UI through
 * Invoke-based helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Newtonsoft.Json.Linq;

namespace SelloutBits
{
    public partial class FrmSettings
    {
        /// <summary>
        /// False until Load has pushed every stored setting into the controls. Those assignments
        /// raise ValueChanged and CheckedChanged, and each handler checks this flag so that
        /// half-loaded values are not written back and saved.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Lowercase login names that are left out of every stats count and never looked up.
        /// Incoming names are lowercased before the test, so entries here must be lowercase too.
        /// </summary>
        private readonly string[] KnownBots;

        public FrmSettings()
        {
            Load += FrmSettings_Load;
            FormClosing += FrmSettings_FormClosing;
            // Set before InitializeComponent, so any change event raised while the designer code
            // builds the controls is ignored by the save handlers.
            loaded = false;
            KnownBots = new string[] { "nightbot", "moobot", "quoteconut", "twitchprimereminder", "zhbot" };
            InitializeComponent();
        }

        private void FrmSettings_Load(object sender, EventArgs e)
        {
            // Sits outside the try, so an exception from filling the excluded list is not passed
            // to HandleError here.
            PopulateExcludedUsers();
            try
            {
                var settings = Globals.INSTANCE.S;
                EmoteOnlyCB.Checked = settings.EmoteOnlyEnabled;
                // X must be set before Y. X's ValueChanged raises Y's Minimum to X+1 even while
                // `loaded` is false, and a stored Y at or below X is then out of range.
                // NumericUpDown.Value throws for out-of-range values, the catch reports it, and
                // the controls after that point keep their designer values.
                EmoteChanceXNUD.Value = settings.EmoteChanceX;
                EmoteChanceYNUD.Value = settings.EmoteChanceY;
                EmoteChanceSubsCB.Checked = settings.EmoteChanceSubs;
                EmoteOnlyChatMessageTxt.Text = settings.EmoteOnlyChatMessage;
                EmoteOnlyLengthNUD.Value = settings.EmoteOnlyLength;
                EmoteOnlyMinimumBitsNUD.Value = settings.EmoteOnlyMinimumBits;

                VIPForSubCB.Checked = settings.VIPForSubEnabled;
                T1SubNUD.Value = settings.T1SubLength;
                T2SubNUD.Value = settings.T2SubLength;
                T3SubNUD.Value = settings.T3SubLength;
                T1GiftSubNUD.Value = settings.T1GiftSubLength;
                T2GiftSubNUD.Value = settings.T2GiftSubLength;
                T3GiftSubNUD.Value = settings.T3GiftSubLength;
                // Each pair of radio buttons shares a panel, so checking one unchecks its partner.
                // Setting both from the same flag leaves each pair consistent, and nothing is
                // saved because `loaded` is still false.
                SubRewardVIPRB.Checked = !settings.VIPForSubIsTimeout;
                SubRewardTimeoutRB.Checked = settings.VIPForSubIsTimeout;
                SubRewardGiftedGifterRB.Checked = !settings.SubRewardGiftedIsRecipient;
                SubRewardGiftedRecipientRB.Checked = settings.SubRewardGiftedIsRecipient;

                CommunityVIPCB.Checked = settings.CommunityVIPEnabled;
                CommunityVIPMaxNUD.Value = settings.CommunityVIPMax;
                CommunityVIPSendMessageCB.Checked = settings.CommunityVIPSendMessage;

                TimeoutImmunityCB.Checked = settings.TimeoutImmunityEnabled;
                TimeoutImmunityCommandTxt.Text = settings.TimeoutImmunityCommand;
                TimeoutImmunityGiftingCB.Checked = settings.TimeoutImmunityGifting;
                TimeoutImmunitySendPurchaseMessageCB.Checked = settings.TimeoutImmunitySendPurchaseMessage;
                TimeoutImmunitySendUpdateMessageCB.Checked = settings.TimeoutImmunitySendUpdateMessage;

                // Clears the stats grid and refills it with the zeroed rows that
                // GatherStatsBtn_Click later overwrites by index.
                ResetStatsDGV();
            }
            catch (Exception ex)
            {
                Globals.HandleError(ex, "FrmSettings_Load");
            }
            // Set even when loading failed part way, so edits made afterwards are still saved.
            loaded = true;
        }

        /// <summary>
        /// Rows are always added in this fixed order of eleven. The stats task writes cells by row
        /// index 0 to 10, so reordering or inserting rows here shifts every value it writes. The
        /// grid is empty before the first row is added.
        /// </summary>
        private void ResetStatsDGV()
        {
            StatsDGV.Rows.Clear();
            StatsDGV.Rows.Add("Viewers", 0, "N/A");
            StatsDGV.Rows.Add("Users in Chat", 0, "0% of viewers");
            StatsDGV.Rows.Add("Staff", 0, "0% of users in chat");
            StatsDGV.Rows.Add("Admins", 0, "0% of users in chat");
            StatsDGV.Rows.Add("Global Mods", 0, "0% of users in chat");
            StatsDGV.Rows.Add("Mods", 0, "0% of users in chat");
            StatsDGV.Rows.Add("VIPs", 0, "0% of users in chat");
            StatsDGV.Rows.Add("Peasants", 0, "0% of users in chat");
            StatsDGV.Rows.Add("Active Chatters", 0, "0% of users in chat");
            StatsDGV.Rows.Add("Subscribers", 0, "0% of users in chat");
            StatsDGV.Rows.Add("Followers", 0, "0% of users in chat");
        }

        private void PopulateExcludedUsers()
        {
            // Remembers the selected position so it can be restored after the rebuild.
            var selected = ExcludedLB.SelectedIndex;
            ExcludedLB.BeginUpdate();
            ExcludedLB.Items.Clear();
            foreach (var s in Globals.INSTANCE.S.ExcludedUsers)
            {
                ExcludedLB.Items.Add(s);
            }
            // Clamps the old selection to the new length. For example, index 4 with three items
            // left becomes 2. An old value of -1, or an empty list (Min(-1, -1)), leaves nothing
            // selected.
            ExcludedLB.SelectedIndex = Math.Min(selected, ExcludedLB.Items.Count - 1);
            ExcludedLB.EndUpdate();
        }

        private void AddBtn_Click(object sender, EventArgs e)
        {
            // Interaction.InputBox returns an empty string when cancelled, and the blank test
            // below turns that into no change. Surrounding spaces are trimmed before the duplicate
            // test.
            var username = Interaction.InputBox("Enter username", "Add excluded user").Trim();
            if (!string.IsNullOrWhiteSpace(username) && !Globals.INSTANCE.S.ExcludedUsers.Contains(username))
            {
                // The settings are saved before the list is rebuilt, so the list box always shows
                // what was persisted.
                Globals.INSTANCE.S.ExcludedUsers.Add(username);
                Globals.INSTANCE.S.Save();
                PopulateExcludedUsers();
            }
        }

        private void DeleteBtn_Click(object sender, EventArgs e)
        {
            if (ExcludedLB.SelectedIndex >= 0)
            {
                // Removes by the selected entry's text, then saves and rebuilds. The rebuild keeps
                // the selection at the same index, clamped to the shorter list.
                Globals.INSTANCE.S.ExcludedUsers.Remove((string)ExcludedLB.SelectedItem);
                Globals.INSTANCE.S.Save();
                PopulateExcludedUsers();
            }
        }

        private void EmoteOnlyChatMessageTxt_TextChanged(object sender, EventArgs e)
        {
            // All save handlers use this guard: nothing is written until Load has finished,
            // Globals.CheckInstance() passes and a settings object exists. TextChanged fires on
            // every keystroke, so the message is saved once per edit.
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.EmoteOnlyChatMessage = EmoteOnlyChatMessageTxt.Text;
                settings.Save();
            }
        }

        private void EmoteChanceSubsCB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.EmoteChanceSubs = EmoteChanceSubsCB.Checked;
                settings.Save();
            }
        }

        private void EmoteChanceXNUD_ValueChanged(object sender, EventArgs e)
        {
            // Runs outside the guard so that Y's range always stays strictly above X. For example,
            // X=3 makes Y's minimum 4. If Y was 3, NumericUpDown lifts it to 4, which fires Y's
            // own handler and saves Y as well. X's maximum of 99999 keeps this minimum within Y's
            // maximum of 100000.
            EmoteChanceYNUD.Minimum = EmoteChanceXNUD.Value + 1;
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                // The designer gives these controls no decimal places, so the conversion receives
                // whole numbers.
                settings.EmoteChanceX = Convert.ToInt32(EmoteChanceXNUD.Value);
                settings.Save();
            }
        }

        private void EmoteChanceYNUD_ValueChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.EmoteChanceY = Convert.ToInt32(EmoteChanceYNUD.Value);
                settings.Save();
            }
        }

        private void EmoteOnlyCB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.EmoteOnlyEnabled = EmoteOnlyCB.Checked;
                settings.Save();
            }
        }

        private void EmoteOnlyLengthNUD_ValueChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                // The designer limits this control to 1 to 1000000, so zero cannot be stored.
                settings.EmoteOnlyLength = Convert.ToInt32(EmoteOnlyLengthNUD.Value);
                settings.Save();
            }
        }

        private void EmoteOnlyMinimumBitsNUD_ValueChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.EmoteOnlyMinimumBits = Convert.ToInt32(EmoteOnlyMinimumBitsNUD.Value);
                settings.Save();
            }
        }

        private void T1SubNUD_ValueChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                // The sub-length controls keep NumericUpDown's default minimum of 0, so 0 can be
                // stored.
                settings.T1SubLength = Convert.ToInt32(T1SubNUD.Value);
                settings.Save();
            }
        }

        private void T2SubNUD_ValueChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.T2SubLength = Convert.ToInt32(T2SubNUD.Value);
                settings.Save();
            }
        }

        private void T3SubNUD_ValueChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.T3SubLength = Convert.ToInt32(T3SubNUD.Value);
                settings.Save();
            }
        }

        private void T1GiftSubNUD_ValueChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.T1GiftSubLength = Convert.ToInt32(T1GiftSubNUD.Value);
                settings.Save();
            }
        }

        private void T2GiftSubNUD_ValueChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.T2GiftSubLength = Convert.ToInt32(T2GiftSubNUD.Value);
                settings.Save();
            }
        }

        private void T3GiftSubNUD_ValueChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.T3GiftSubLength = Convert.ToInt32(T3GiftSubNUD.Value);
                settings.Save();
            }
        }

        private void VIPForSubCB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.VIPForSubEnabled = VIPForSubCB.Checked;
                settings.Save();
            }
        }

        private void CommunityVIPCB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.CommunityVIPEnabled = CommunityVIPCB.Checked;
                settings.Save();
            }
        }

        private void CommunityVIPMaxNUD_ValueChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                // The designer limits this control to 0 to 250.
                settings.CommunityVIPMax = Convert.ToInt32(CommunityVIPMaxNUD.Value);
                settings.Save();
            }
        }

        private void CommunityVIPSendMessageCB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.CommunityVIPSendMessage = CommunityVIPSendMessageCB.Checked;
                settings.Save();
            }
        }

        private void TimeoutImmunityCB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.TimeoutImmunityEnabled = TimeoutImmunityCB.Checked;
                settings.Save();
            }
        }

        private void ImmunityCommandTxt_TextChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                // Saved exactly as typed, including an empty string.
                settings.TimeoutImmunityCommand = TimeoutImmunityCommandTxt.Text;
                settings.Save();
            }
        }

        private void TimeoutImmunityGiftingCB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.TimeoutImmunityGifting = TimeoutImmunityGiftingCB.Checked;
                settings.Save();
            }
        }

        private void TimeoutImmunitySendPurchaseMessageCB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.TimeoutImmunitySendPurchaseMessage = TimeoutImmunitySendPurchaseMessageCB.Checked;
                settings.Save();
            }
        }

        private void TimeoutImmunitySendUpdateMessageCB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.TimeoutImmunitySendUpdateMessage = TimeoutImmunitySendUpdateMessageCB.Checked;
                settings.Save();
            }
        }

        private void SubRewardVIPRB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                // This handler and the Timeout one both write VIPForSubIsTimeout. Switching the
                // choice fires CheckedChanged on both buttons, and each computes the same value,
                // so the flag is saved twice with one result.
                settings.VIPForSubIsTimeout = !SubRewardVIPRB.Checked;
                settings.Save();
            }
        }

        private void SubRewardTimeoutRB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.VIPForSubIsTimeout = SubRewardTimeoutRB.Checked;
                settings.Save();
            }
        }

        private void SubRewardGiftedRecipientRB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                // Same pairing as the VIP and Timeout buttons: both gifted-reward buttons write
                // SubRewardGiftedIsRecipient, one directly and one negated.
                settings.SubRewardGiftedIsRecipient = SubRewardGiftedRecipientRB.Checked;
                settings.Save();
            }
        }

        private void SubRewardGiftedGifterRB_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && Globals.CheckInstance() && Globals.INSTANCE.S != null)
            {
                var settings = Globals.INSTANCE.S;
                settings.SubRewardGiftedIsRecipient = !SubRewardGiftedGifterRB.Checked;
                settings.Save();
            }
        }

        /// <summary>
        /// Timeout with a typed name times out that text as entered. A "?" pattern instead picks
        /// random recent chatters and can post who was chosen.
        /// </summary>
        private void TimeoutBtn_Click(object sender, EventArgs e)
        {
            string username = TimeoutUsernameTxt.Text;

            long length = Convert.ToInt64(TimeoutLengthNUD.Value);
            int amount = 1;

            // Random mode accepts "?" (one user), "?N" or "N?". For example, "?5" and "5?" both
            // give amount 5. A failed int.TryParse sets amount to 0 and the next test is tried.
            // Text matching none of the forms, such as "?abc", is treated as a plain username.
            if (Globals.EqualsIgnoreCase(username, "?") || (username.StartsWith("?") && int.TryParse(username.Substring(1).Trim(), out amount)) || (username.EndsWith("?") && int.TryParse(username.Substring(0, username.Length - 1), out amount)))
            {
                // Candidates must have a non-blank name and must not be the signed-in user, staff
                // or on the excluded list. Mods are skipped only when ModsExemptTimeout is set.
                // Each candidate's timestamp in Chatters must also be under 60 minutes old. Names
                // are trimmed and lowercased for the picks.
                List<string> users = Globals.INSTANCE.Chatters.ToList().Where(x => !string.IsNullOrWhiteSpace(x.Key) && (!Globals.INSTANCE.S.ModsExemptTimeout || !Globals.INSTANCE.Mods.Contains(x.Key.ToLower())) && !Globals.EqualsIgnoreCase(Globals.INSTANCE.UserName, x.Key) && !Globals.INSTANCE.Staff.Contains(x.Key.ToLower()) && !Globals.INSTANCE.S.ExcludedUsers.Any(x2 => Globals.EqualsIgnoreCase(x2, x.Key)) && (DateTime.Now - x.Value).TotalMinutes < 60d).Select(x => x.Key.Trim().ToLower()).ToList();
                if (users.Count != 0)
                {
                    // Never asks for more than the number of candidates. For example, "?10" with 4
                    // candidates picks 4.
                    amount = Math.Min(users.Count, amount);
                    var targets = new List<string>();
                    for (int i = 1; i <= amount; i++)
                    {
                        // Uses NextRand(users.Count) as an index into the remaining list, and
                        // removing each pick means no name is chosen twice.
                        string target = users.ElementAt(Globals.NextRand(users.Count));
                        targets.Add(target);
                        users.Remove(target);
                        if (users.Count == 0)
                            break;
                    }
                    // Sorted so the announcement lists names alphabetically, not in pick order.
                    targets.Sort();
                    // The header includes the length with a plural when needed, such as "1 second"
                    // or "30 seconds", and the number of picked viewers.
                    var announce = new StringBuilder("/me I randomly gave " + length + " second" + ((length != 1L) ? "s" : "") + " of timeout to " + targets.Count + " viewers: ");
                    bool first = true;
                    foreach (var target in targets)
                    {
                        // Each target is timed out as the loop reaches it, whether or not an
                        // announcement is built.
                        Globals.INSTANCE.TimeoutUser("I", target, length);
                        // The announcement is gated by the CommunityVIPSendMessage setting.
                        if (Globals.INSTANCE.S.CommunityVIPSendMessage)
                        {
                            if (first)
                            {
                                first = false;
                            }
                            else
                            {
                                announce.Append(", ");
                            }
                            announce.Append(target);
                            // When the buffer reaches 475 characters it is sent, then restarted as
                            // "/me " with `first` reset so the next chunk has no leading comma.
                            // The check runs after a name is appended, so a chunk can run a name's
                            // length past 475.
                            if (announce.Length >= 475)
                            {
                                Globals.INSTANCE.Bot.SendMessage(Globals.INSTANCE.UserName, announce.ToString());
                                announce.Clear();
                                announce.Append("/me ");
                                first = true;
                            }
                        }
                    }
                    // Sends whatever is left after the last full chunk, unless that is only "/me ".
                    if (Globals.INSTANCE.S.CommunityVIPSendMessage && announce.ToString() != "/me ")
                    {
                        Globals.INSTANCE.Bot.SendMessage(Globals.INSTANCE.UserName, announce.ToString());
                    }
                }
            }
            else
            {
                // The typed text goes through untrimmed.
                Globals.INSTANCE.TimeoutUser("I", username, length);
            }
        }



        /// <summary>
        /// Same three "?" forms and 60-minute window as Timeout. Here mods are always skipped,
        /// staff are not filtered, and a chatter whose name equals the typed text is also left out.
        /// </summary>
        private void VIPBtn_Click(object sender, EventArgs e)
        {
            string username = VIPUsernameTxt.Text;

            long length = Convert.ToInt64(VIPLengthNUD.Value);
            int amount = 1;

            if (Globals.EqualsIgnoreCase(username, "?") || (username.StartsWith("?") && int.TryParse(username.Substring(1).Trim(), out amount)) || (username.EndsWith("?") && int.TryParse(username.Substring(0, username.Length - 1), out amount)))
            {
                List<string> users = Globals.INSTANCE.Chatters.ToList().Where(x => !string.IsNullOrWhiteSpace(x.Key) && !Globals.EqualsIgnoreCase(Globals.INSTANCE.UserName, x.Key) && !Globals.INSTANCE.Mods.Contains(x.Key.ToLower()) && !Globals.EqualsIgnoreCase(username, x.Key) && !Globals.INSTANCE.S.ExcludedUsers.Any(x2 => Globals.EqualsIgnoreCase(x2, x.Key)) && (DateTime.Now - x.Value).TotalMinutes < 60d).Select(x => x.Key.Trim().ToLower()).ToList();
                if (users.Count != 0)
                {
                    amount = Math.Min(users.Count, amount);
                    // Also caps the picks at 100 minus the current VIP count. For example, 97 VIPs
                    // and "?10" pick 3. At 100 or more VIPs, amount is 0 or less and the loop
                    // picks nobody.
                    amount = Math.Min(amount, 100 - Globals.INSTANCE.VIPs.Count);
                    var targets = new List<string>();
                    for (int i = 1; i <= amount; i++)
                    {
                        string target = users.ElementAt(Globals.NextRand(users.Count));
                        targets.Add(target);
                        users.Remove(target);
                        if (users.Count == 0)
                            break;
                    }
                    targets.Sort();
                    var announce = new StringBuilder("/me I randomly gifted " + length + " second" + ((length != 1L) ? "s" : "") + " VIP to " + targets.Count + " viewers: ");
                    bool first = true;
                    foreach (var target in targets)
                    {
                        // Each target is passed to ToggleVIPUser with the chosen length, in sorted
                        // order.
                        Globals.INSTANCE.ToggleVIPUser(target, length);
                        if (Globals.INSTANCE.S.CommunityVIPSendMessage)
                        {
                            if (first)
                            {
                                first = false;
                            }
                            else
                            {
                                announce.Append(", ");
                            }
                            announce.Append(target);
                            if (announce.Length >= 475)
                            {
                                Globals.INSTANCE.Bot.SendMessage(Globals.INSTANCE.UserName, announce.ToString());
                                announce.Clear();
                                announce.Append("/me ");
                                first = true;
                            }
                        }
                    }
                    // Sends the last partial chunk unless only the "/me " restart is left.
                    if (Globals.INSTANCE.S.CommunityVIPSendMessage && announce.ToString() != "/me ")
                    {
                        Globals.INSTANCE.Bot.SendMessage(Globals.INSTANCE.UserName, announce.ToString());
                    }
                }
            }
            else
            {
                // The typed name is passed untrimmed.
                Globals.INSTANCE.ToggleVIPUser(username, length);
            }
        }

        #region Stream Stats

        // GENERAL THREADING FUNCTIONS
        public delegate void SetButtonEnabledDelegate(Button btn, bool enabled);

        /// <summary>
        /// The thread helpers below share one pattern, since the stats task runs off the UI thread.
        /// If the control needs marshalling, the method re-invokes itself through Invoke, which
        /// waits for the UI thread, and then takes the else branch there.
        /// </summary>
        public void SetButtonEnabled(Button btn, bool enabled)
        {
            if (btn.InvokeRequired)
            {
                btn.Invoke(new SetButtonEnabledDelegate(SetButtonEnabled), new object[] { btn, enabled });
            }
            else
            {
                btn.Enabled = enabled;
            }
        }

        public delegate void SetPBMaxDelegate(ProgressBar pb, int value);

        /// <summary>
        /// Sets the bar's range before the per-user loop so that one IncrementPB call corresponds
        /// to one user ID.
        /// </summary>
        public void SetPBMax(ProgressBar pb, int value)
        {
            if (pb.InvokeRequired)
            {
                pb.Invoke(new SetPBMaxDelegate(SetPBMax), new object[] { pb, value });
            }
            else
            {
                pb.Maximum = value;
            }
        }

        public delegate void SetPBValueDelegate(ProgressBar pb, int value);

        public void SetPBValue(ProgressBar pb, int value)
        {
            if (pb.InvokeRequired)
            {
                pb.Invoke(new SetPBValueDelegate(SetPBValue), new object[] { pb, value });
            }
            else
            {
                // Clamps into 0..Maximum, because ProgressBar.Value throws outside its range. For
                // example, -5 becomes 0, and 120 with a maximum of 100 becomes 100.
                pb.Value = Math.Min(Math.Max(0, value), pb.Maximum);
            }
        }

        public delegate void IncrementPBDelegate(ProgressBar pb);

        public void IncrementPB(ProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                pb.Invoke(new IncrementPBDelegate(IncrementPB), new object[] { pb });
            }
            else
            {
                // Stops at Maximum, so extra increments leave the bar full.
                pb.Value = Math.Min(pb.Value + 1, pb.Maximum);
            }
        }


        // GENERAL INTERFACE INTERACTION FUNCTIONS

        public delegate void DGVActionDelegate(DataGridView dgv, Action a);

        /// <summary>
        /// Runs any grid update on the UI thread. Because Invoke waits for completion, the task's
        /// later steps see the rows already written, such as the reset finishing before any counts
        /// arrive.
        /// </summary>
        public void DGVAction(DataGridView dgv, Action a)
        {
            if (dgv.InvokeRequired)
            {
                dgv.Invoke(new DGVActionDelegate(DGVAction), new object[] { dgv, a });
            }
            else
            {
                a.Invoke();
            }
        }

        private void GatherStatsBtn_Click(object sender, EventArgs e)
        {
            // Without a stored OAuth token the /helix requests could not be authorized, so the
            // gathering task is never started.
            if (string.IsNullOrWhiteSpace(Globals.INSTANCE.OAuth))
            {
                MessageBox.Show("You must be signed in to generate settings.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // All network work runs in this task so the form stays responsive. The button is
            // disabled for the whole run and re-enabled after the try/catch.
            var task = new Task(() =>
            {
                // Disabling the button prevents a second run from starting while this one writes
                // to the same grid and counters.
                SetButtonEnabled(GatherStatsBtn, false);
                SetPBValue(StatsPB, 0);

                DGVAction(StatsDGV, ResetStatsDGV);

                try
                {
                    using (var wc = new WebClient())
                    {
                        var users = new List<string>();
                        int userid = Globals.INSTANCE.UserID;
                        string username = Globals.INSTANCE.UserName.ToLower();
                        // The chatters request uses the lowercased channel name and returns a
                        // "chatters" object holding one array per role.
                        string result = wc.DownloadString(Globals.TmiAddress + "/group/user/" + username + "/chatters");

                        JObject j = JObject.Parse(result);
                        j = (JObject)j["chatters"];

                        int vips = 0;
                        // Roles are read in this order: vips, moderators, staff, admins,
                        // global_mods, viewers. A name already counted under an earlier role is
                        // not counted again, so a name in both vips and moderators counts only as
                        // a VIP. `users` ends up as the deduplicated non-bot list.
                        JArray jvips = (JArray)j["vips"];
                        foreach (string vip in jvips)
                        {
                            string lower = vip.ToLower();
                            if (!KnownBots.Contains(lower) && !users.Contains(lower))
                            {
                                users.Add(lower);
                                vips += 1;
                            }
                        }
                        int mods = 0;
                        JArray jmods = (JArray)j["moderators"];
                        foreach (string mod in jmods)
                        {
                            string lower = mod.ToLower();
                            if (!KnownBots.Contains(lower) && !users.Contains(lower))
                            {
                                users.Add(lower);
                                mods += 1;
                            }
                        }
                        int staffs = 0;
                        JArray jstaffs = (JArray)j["staff"];
                        foreach (string staff in jstaffs)
                        {
                            string lower = staff.ToLower();
                            if (!KnownBots.Contains(lower) && !users.Contains(lower))
                            {
                                users.Add(lower);
                                staffs += 1;
                            }
                        }
                        int admins = 0;
                        JArray jadmins = (JArray)j["admins"];
                        foreach (string admin in jadmins)
                        {
                            string lower = admin.ToLower();
                            if (!KnownBots.Contains(lower) && !users.Contains(lower))
                            {
                                users.Add(lower);
                                admins += 1;
                            }
                        }
                        int globalmods = 0;
                        JArray jglobalmods = (JArray)j["global_mods"];
                        foreach (string globalmod in jglobalmods)
                        {
                            string lower = globalmod.ToLower();
                            if (!KnownBots.Contains(lower) && !users.Contains(lower))
                            {
                                users.Add(lower);
                                globalmods += 1;
                            }
                        }
                        int viewers = 0;
                        // The plain "viewers" array becomes the grid's "Peasants" row.
                        JArray jviewers = (JArray)j["viewers"];
                        foreach (string viewer in jviewers)
                        {
                            string lower = viewer.ToLower();
                            if (!KnownBots.Contains(lower) && !users.Contains(lower))
                            {
                                users.Add(lower);
                                viewers += 1;
                            }
                        }

                        // Counts requests for pacing. Once it passes 700 during user lookups or
                        // 750 during subscription and follow checks, the task sleeps 60 seconds
                        // and starts counting again from 0.
                        int total = 0;

                        // Set after the chatters request has already been made, so these headers
                        // apply to the /helix calls that follow on this client.
                        wc.Headers["Client-ID"] = "YOUR_CLIENT_ID";
                        wc.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + Globals.INSTANCE.OAuth);
                        result = wc.DownloadString(Globals.ApiAddress + "/helix/streams?user_id=" + userid);
                        total += 1;
                        j = JObject.Parse(result);
                        JArray data = (JArray)j["data"];
                        // An empty "data" array, as for an offline channel, gives 0 viewers. The
                        // percentage against viewers then shows "N/A".
                        int streamViewers = data.Count == 0 ? 0 : (int)data[0]["viewer_count"];

                        // The chat total counts only the deduplicated non-bot names. Active
                        // chatters is the full size of Chatters with no time window, so its share
                        // can exceed 100%.
                        int usersinchat = users.Count;
                        int activechatters = Globals.INSTANCE.Chatters.Count;

                        // Fills rows 0 to 8 now, matching the order set in ResetStatsDGV.
                        // Subscribers and followers stay at zero until the per-user loop updates
                        // them.
                        DGVAction(StatsDGV, () =>
                        {
                            DataGridViewRowCollection rows = StatsDGV.Rows;
                            rows[0].Cells[1].Value = streamViewers;
                            rows[0].Cells[2].Value = "N/A";
                            rows[1].Cells[1].Value = usersinchat;
                            // Percentages are rounded to 2 places. For example, 45 users in chat
                            // with 300 viewers shows "15% of viewers". With no viewers (offline)
                            // or nobody in chat, a share shows "N/A".
                            rows[1].Cells[2].Value = streamViewers == 0 ? "N/A" : Math.Round(usersinchat / (double)streamViewers * 100d, 2) + "% of viewers";
                            rows[2].Cells[1].Value = staffs;
                            rows[2].Cells[2].Value = usersinchat == 0 ? "N/A" : Math.Round(staffs / (double)usersinchat * 100d, 2) + "% of users in chat";
                            rows[3].Cells[1].Value = admins;
                            rows[3].Cells[2].Value = usersinchat == 0 ? "N/A" : Math.Round(admins / (double)usersinchat * 100d, 2) + "% of users in chat";
                            rows[4].Cells[1].Value = globalmods;
                            rows[4].Cells[2].Value = usersinchat == 0 ? "N/A" : Math.Round(globalmods / (double)usersinchat * 100d, 2) + "% of users in chat";
                            rows[5].Cells[1].Value = mods;
                            rows[5].Cells[2].Value = usersinchat == 0 ? "N/A" : Math.Round(mods / (double)usersinchat * 100d, 2) + "% of users in chat";
                            rows[6].Cells[1].Value = vips;
                            rows[6].Cells[2].Value = usersinchat == 0 ? "N/A" : Math.Round(vips / (double)usersinchat * 100d, 2) + "% of users in chat";
                            rows[7].Cells[1].Value = viewers;
                            rows[7].Cells[2].Value = usersinchat == 0 ? "N/A" : Math.Round(viewers / (double)usersinchat * 100d, 2) + "% of users in chat";
                            rows[8].Cells[1].Value = activechatters;
                            rows[8].Cells[2].Value = usersinchat == 0 ? "N/A" : Math.Round(activechatters / (double)usersinchat * 100d, 2) + "% of users in chat";
                        });

                        // Cached IDs in UserIDMap (ID to login) are used first. Each name found
                        // there gets its ID and is removed from `users`, so only unknown names are
                        // sent to the lookup below.
                        var ids = new List<int>();
                        foreach (var n in Globals.INSTANCE.UserIDMap)
                        {
                            if (users.Contains(n.Value.ToLower()))
                            {
                                ids.Add(n.Key);
                                users.Remove(n.Value.ToLower());
                            }
                        }

                        // Requests up to 100 logins at a time. For example, 250 unknown names give
                        // Ceiling(2.5) = 3 requests of 100, 100 and 50, and 0 names give no
                        // request.
                        int partitions = (int)Math.Ceiling(users.Count / (double)100);
                        for (int i = 1; i <= partitions; i++)
                        {
                            var query = users.Skip((i - 1) * 100).Take(100).ToList();
                            // Each login is URL-encoded and repeated as its own "login="
                            // parameter.
                            result = wc.DownloadString(Globals.ApiAddress + "/helix/users?login=" + string.Join("&login=", query.Select(x => HttpUtility.UrlEncode(x))));
                            total += 1;
                            if (total > 700)
                            {
                                Thread.Sleep(60000);
                                total = 0;
                            }
                            // Skips a blank body, one containing the Not Found error text or one
                            // with empty data. Otherwise each returned user's ID is queued and
                            // cached in UserIDMap for later runs. A name the API does not return
                            // gets no ID and is left out of the subscriber and follower counts.
                            if (!string.IsNullOrWhiteSpace(result) && !result.Contains(@"error"": ""Not Found""") && !result.Contains(@"""data"":[]"))
                            {
                                j = JObject.Parse(result);
                                data = (JArray)j["data"];
                                foreach (JObject jo in data)
                                {
                                    ids.Add((int)jo["id"]);
                                    Globals.INSTANCE.UserIDMap[(int)jo["id"]] = (string)jo["login"];
                                }
                            }
                        }

                        int subs = 0;
                        int follows = 0;

                        SetPBMax(StatsPB, ids.Count);

                        foreach (int id in ids)
                        {
                            // SubMap caches the subscription result per ID, true or false, so a
                            // cached ID costs no request. An error or empty response is cached as
                            // false, and that value is reused on later runs.
                            if (Globals.INSTANCE.SubMap.ContainsKey(id))
                            {
                                if (Globals.INSTANCE.SubMap[id])
                                {
                                    subs += 1;
                                }
                            }
                            else
                            {
                                result = wc.DownloadString(Globals.ApiAddress + "/helix/subscriptions?broadcaster_id=" + userid + "&user_id=" + id);
                                total += 1;
                                if (total > 750)
                                {
                                    Thread.Sleep(60000);
                                    total = 0;
                                }

                                if (!string.IsNullOrWhiteSpace(result) && !result.Contains(@"error"": ""Not Found""") && !result.Contains(@"""data"":[]"))
                                {
                                    j = JObject.Parse(result);
                                    data = (JArray)j["data"];
                                    if (data.Count > 0)
                                    {
                                        subs += 1;
                                        Globals.INSTANCE.SubMap[id] = true;
                                    }
                                    else
                                    {
                                        Globals.INSTANCE.SubMap[id] = false;
                                    }
                                }
                                else
                                {
                                    Globals.INSTANCE.SubMap[id] = false;
                                }
                            }

                            // Follows are not cached, so every ID costs one follow request on
                            // every run.
                            result = wc.DownloadString(Globals.ApiAddress + "/helix/users/follows?to_id=" + userid + "&from_id=" + id);
                            total += 1;
                            if (total > 750)
                            {
                                Thread.Sleep(60000);
                                total = 0;
                            }
                            if (!string.IsNullOrWhiteSpace(result) && !result.Contains(@"error"": ""Not Found""") && !result.Contains(@"""data"":[]"))
                            {
                                j = JObject.Parse(result);
                                data = (JArray)j["data"];
                                if (data.Count > 0)
                                {
                                    follows += 1;
                                }
                            }

                            // Re-read for each user so the active-chatters row tracks chat while
                            // the loop runs.
                            activechatters = Globals.INSTANCE.Chatters.Count;

                            // Updates rows 8 to 10 after every user, so the counts grow live in
                            // the grid.
                            DGVAction(StatsDGV, () =>
                            {
                                DataGridViewRowCollection rows = StatsDGV.Rows;
                                rows[8].Cells[1].Value = activechatters;
                                rows[8].Cells[2].Value = usersinchat == 0 ? "N/A" : Math.Round(activechatters / (double)usersinchat * 100d, 2) + "% of users in chat";
                                rows[9].Cells[1].Value = subs;
                                rows[9].Cells[2].Value = usersinchat == 0 ? "N/A" : Math.Round(subs / (double)usersinchat * 100d, 2) + "% of users in chat";
                                rows[10].Cells[1].Value = follows;
                                rows[10].Cells[2].Value = usersinchat == 0 ? "N/A" : Math.Round(follows / (double)usersinchat * 100d, 2) + "% of users in chat";
                            });

                            IncrementPB(StatsPB);

                            // Ends the loop early once Globals.CheckInstance() fails. The counts
                            // written so far stay in the grid.
                            if (!Globals.CheckInstance())
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Network or parsing errors stop the run here. The grid keeps the last values
                    // written, and the button is still re-enabled below.
                    Globals.HandleError(ex, "GetStreamStats");
                }

                SetButtonEnabled(GatherStatsBtn, true);
            });
            // Handles only exceptions that escape the task body, such as those from the helper
            // calls outside the try.
            task.ContinueWith(Globals.HandleTaskError, TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Builds the clipboard text: the header names first, then each row's cell values in
            // column order.
            var sb = new StringBuilder();
            bool firstCol = true;
            foreach (DataGridViewColumn column in StatsDGV.Columns)
            {
                if (firstCol)
                {
                    firstCol = false;
                }
                else
                {
                    // Columns are tab-separated and rows are line-separated, so the copy
                    // pastes as a table into spreadsheets.
                    sb.Append('\t');
                }
                sb.Append(column.HeaderText);
            }
            sb.AppendLine();
            foreach (DataGridViewRow row in StatsDGV.Rows)
            {
                firstCol = true;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (firstCol)
                    {
                        firstCol = false;
                    }
                    else
                    {
                        sb.Append('\t');
                    }
                    // Appending a null cell value adds nothing, leaving an empty field between the
                    // tabs.
                    sb.Append(cell.Value);
                }
                sb.AppendLine();
            }
            // Every row is copied, whatever is selected, since the grid never keeps a selection.
            Clipboard.SetText(sb.ToString());
        }

        private void StatsDGV_SelectionChanged(object sender, EventArgs e)
        {
            // Clears any selection as soon as it is made, so no highlight is shown over the
            // alternating row colours.
            StatsDGV.ClearSelection();
        }

        #endregion

        /// <summary>
        /// Because the hidden instance is reused, Load does not run again when the form is shown
        /// again. The controls keep their last state rather than re-reading settings.
        /// </summary>
        private void FrmSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels the user's close and hides the form instead, so the same instance and its
            // state are reused when it is shown again. An exit or shutdown closes it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Visible = false;
            }
        }
    }
}
