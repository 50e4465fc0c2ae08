/*
 * Checks that subscriptions, gifts and channel-point redemptions reach chat as the chosen actions,
 * and that the rewards window edits and saves its reward lists. Each check takes a mark on the
 * Twitch stub before sending an event, so only the lines after that mark count. Reward replies are
 * queued by AnswerReward before the button that opens the dialogue is clicked. Settings changed
 * for a test are set back at its end.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SelloutBits.Tests
{
    public partial class Jobs
    {
        [Fact]
        public void C_Job12_SubRewards()
        {
            App.Login();
            var settings = App.Form.SettingsF;
            App.Ui(() =>
            {
                settings.VIPForSubCB.Checked = true;
                settings.SubRewardVIPRB.Checked = true;
                settings.T1SubNUD.Value = 120;
                // Gift rewards go to the recipient, so the gift below grants VIP to giftee rather
                // than to gifty.
                settings.SubRewardGiftedRecipientRB.Checked = true;
            });
            int mark = App.Twitch.Mark();
            // Plan 1000 is the first tier, so T1SubNUD's 120 applies.
            App.Twitch.Send("sub subbo 1000");
            Sent(mark, "/vip subbo");
            Assert.True(App.Ui(() => App.Form.S.VIPUsers.ContainsKey("subbo")));

            mark = App.Twitch.Mark();
            App.Twitch.Send("gift gifty giftee 1000");
            Sent(mark, "/vip giftee");

            // Set to time out instead: the tier's sub length serves, not the gift length.
            App.Ui(() =>
            {
                settings.SubRewardTimeoutRB.Checked = true;
                settings.T2SubNUD.Value = 90;
            });
            mark = App.Twitch.Mark();
            App.Twitch.Send("sub subtwo 2000");
            // Plan 2000 picks T2SubNUD, hence 90 seconds.
            Sent(mark, "/timeout subtwo 90 I redeemed timeout.");
            // Back to VIP rewards with subscriptions ignored, as the other tests expect.
            App.Ui(() =>
            {
                settings.SubRewardVIPRB.Checked = true;
                settings.VIPForSubCB.Checked = false;
            });
        }

        [Fact]
        public void C_Job13_ChannelPointRewards()
        {
            App.Login();
            var form = App.Form;
            App.Ui(() =>
            {
                // Reward levels are written straight into the settings, keyed by reward id,
                // without going through the dialogue.
                form.S.RewardTimeoutLevels["rwto"] = 15;
                form.S.RewardVIPLevels["rwvip"] = 20;
                form.S.RewardEmoteOnlyLevels["rwemote"] = 25;
                form.S.RewardSubscriberOnlyLevels["rwsubs"] = 30;
                form.Rewards.TimeoutEnabledCB.Checked = true;
                form.Rewards.VIPEnabledCB.Checked = true;
                form.Rewards.EmoteOnlyEnabledCB.Checked = true;
                form.Rewards.SubscriberOnlyEnabledCB.Checked = true;
            });
            int mark = App.Twitch.Mark();
            App.Twitch.Send("redeem viewvin rwto Bonk pointy");
            // The redemption's text, pointy, names the user to time out, for the 15 seconds set
            // for rwto.
            Sent(mark, "/timeout pointy 15 viewvin redeemed timeout.");
            // The mark is not taken again, so each later check looks at everything sent since the
            // first redemption.
            App.Twitch.Send("redeem crowned rwvip Crown");
            Sent(mark, "/vip crowned");
            App.Twitch.Send("redeem viewvin rwemote Emotes");
            Sent(mark, "/emoteonly");
            App.Twitch.Send("redeem viewvin rwsubs Subs");
            Sent(mark, "/subscribers");
            App.Twitch.Send("redeem viewvin other Hug");
            // A reward id with no level still appears in the list, as display name, login, title
            // and id.
            Assert.True(App.WaitFor(() => form.Rewards.RewardsLB.Items.Contains("ViewVin (viewvin) | Hug (other) | ")));
            // Four redemptions by viewvin plus the one by crowned make five entries.
            Assert.Equal(5, Items(form.Rewards.RewardsLB).Count(x => x.StartsWith("ViewVin (viewvin) | ") || x.StartsWith("crowned")));
        }

        private static void AnswerReward(string id, long seconds)
        {
            App.Answer("Add Reward", f =>
            {
                var d = (AddRewardDialogue)f;
                d.IdTxt.Text = id;
                d.SecondsNUD.Value = seconds;
                d.OKBtn.PerformClick();
            });
        }

        [Fact]
        public void C_Job14_RewardsWindow()
        {
            var rewards = App.Form.Rewards;
            App.Ui(() => App.Form.RewardsBtn.PerformClick());
            Assert.True(App.Ui(() => rewards.Visible));

            // A checkbox change is written to the file at once, in both directions.
            App.Ui(() => rewards.VIPEnabledCB.Checked = false);
            Assert.False((bool)SavedSettings()["RewardVIPEnabled"]);
            App.Ui(() => rewards.VIPEnabledCB.Checked = true);
            Assert.True((bool)SavedSettings()["RewardVIPEnabled"]);

            AnswerReward("abc", 33);
            App.Ui(() => rewards.TimeoutLevelAddBtn.PerformClick());
            Assert.Contains("33 | abc", Items(rewards.TimeoutLevelsLB));
            // Reward levels are saved as a map from id to seconds.
            Assert.Equal(33L, (long)SavedSettings()["RewardTimeoutLevels"]["abc"]);

            // The same id in another kind is refused; a blank id is ignored.
            App.TakeDialogs();
            // "abc" is already a timeout reward, so adding it as a VIP reward raises an error
            // dialogue.
            AnswerReward("abc", 44);
            App.Ui(() => rewards.VIPLevelAddBtn.PerformClick());
            Assert.Contains(App.TakeDialogs(), x => x.StartsWith("Error adding reward"));
            // A blank id adds nothing and raises no entry; the next assertion checks both lists
            // for a 44-second item.
            AnswerReward("  ", 44);
            App.Ui(() => rewards.EmoteOnlyLevelAddBtn.PerformClick());
            Assert.DoesNotContain(Items(rewards.VIPLevelsLB).Concat(Items(rewards.EmoteOnlyLevelsLB)), x => x.StartsWith("44 |"));

            AnswerReward("def", 55);
            App.Ui(() => rewards.SubscriberOnlyLevelAddBtn.PerformClick());
            // Reward list items are plain strings of the form "seconds | id".
            App.Ui(() => rewards.SubscriberOnlyLevelsLB.SelectedItem = "55 | def");
            App.Ui(() => rewards.SubscriberOnlyLevelDelBtn.PerformClick());
            Assert.DoesNotContain("55 | def", Items(rewards.SubscriberOnlyLevelsLB));
            Assert.Null(SavedSettings()["RewardSubscriberOnlyLevels"]["def"]);

            // Ctrl+C copies the id of the selected redemption.
            App.Twitch.Send("redeem viewvin copyme Hug");
            Assert.True(App.WaitFor(() => rewards.RewardsLB.Items.Contains("ViewVin (viewvin) | Hug (copyme) | ")));
            string copied = App.Ui(() =>
            {
                rewards.RewardsLB.SelectedItem = "ViewVin (viewvin) | Hug (copyme) | ";
                // OnKeyDown is protected, so it is called by reflection to simulate Ctrl+C without
                // a real key press or focus; the clipboard is read inside the same UI call.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rewards.RewardsLB, new object[] { new KeyEventArgs(Keys.Control | Keys.C) });
                return Clipboard.GetText();
            });
            Assert.Equal("copyme", copied);

            Assert.True(LetsExitClose(rewards));
            App.Ui(() => rewards.Close());
            // After Close the window is neither visible nor disposed, so it is kept and can be
            // opened again.
            Assert.False(App.Ui(() => rewards.Visible || rewards.IsDisposed));
        }
    }
}
