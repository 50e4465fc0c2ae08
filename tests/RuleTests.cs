/*
 * Tests the rules behind the chat jobs by calling the form, its settings, its bot and TwitchPubSub
 * directly, and by sending chat and redemptions through the Twitch stub. Most tests log in first,
 * write into the shared settings object on the UI thread, and restore what they changed in a
 * finally block or at the end, because the other tests share the same form. Chat checks take a
 * mark on the stub and look only at lines sent after it. The settings test rewrites the settings
 * file and reloads it, then puts the old file back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using WebSocket4Net;
using Xunit;

namespace SelloutBits.Tests
{
    /// <summary>
    /// The rules the jobs rest on, each group through the code that the jobs run.
    /// </summary>
    public partial class Jobs
    {
        [Fact]
        public void D_Rule_LevelChoice()
        {
            App.Login();
            var form = App.Form;
            // Copies the current levels so the finally block can restore them.
            var levels = App.Ui(() => form.S.TimeoutLevels.ToList());
            App.Ui(() =>
            {
                form.S.TimeoutLevels.Clear();
                // Ranges 100–500 for 11 seconds, 300 exactly for 22, and 200–600 for 33.
                form.S.TimeoutLevels.AddRange(new[] { new BitLevel(100, 500, 11), new BitLevel(300, 300, 22), new BitLevel(200, 600, 33) });
            });
            try
            {
                // An exact level wins over the ranges that hold the amount.
                int mark = Chat("leveller", "Cheer300 !timeout @lvla");
                // 300 lies in all three levels, but the exact 300–300 level wins, giving 22.
                Sent(mark, "/timeout lvla 22 ");
                // Else the first range in list order.
                mark = Chat("leveller", "Cheer250 !timeout @lvlb");
                // 250 lies in 100–500 and 200–600; the first in the list gives 11.
                Sent(mark, "/timeout lvlb 11 ");
                // No level: nothing.
                mark = Chat("leveller", "Cheer50 !timeout @lvlc");
                // 50 is below every starting amount, so no level matches and no timeout goes out.
                NotSent(mark, "/timeout lvlc");
            }
            finally
            {
                // Restores the copied levels even if an assertion failed.
                App.Ui(() =>
                {
                    form.S.TimeoutLevels.Clear();
                    form.S.TimeoutLevels.AddRange(levels);
                });
            }
        }

        [Fact]
        public void D_Rule_CheerWordsAreStrippedBeforeTheCommand()
        {
            App.Login();
            // Cheer words anywhere, in any case, are dropped; the first word left is the command.
            int mark = Chat("stripper", "kappa50 !timeout Cheer50 @lvld");
            // Both cheer words, kappa50 and Cheer50, are removed, leaving !timeout as the first
            // word and lvld as the target.
            Sent(mark, "/timeout lvld 30 ");
            // A word that only starts with a prefix stays, and here is the command.
            mark = Chat("stripper", "Cheer100 cheering !timeout @lvle");
            // "cheering" is kept, becomes the first word, and is not a command, so nothing goes
            // out.
            NotSent(mark, "/timeout lvle");
        }

        [Fact]
        public void D_Rule_ImmunityAgainstTimeout()
        {
            App.Login();
            var form = App.Form;
            int mark = App.Twitch.Mark();
            App.Ui(() =>
            {
                // With 30 seconds each: imma's 100 drops to 70 with no timeout; immb's 30 is used
                // up exactly with no timeout; immc's 10 is used up and the remaining 20 seconds
                // are applied.
                form.S.ImmuneUsers["imma"] = 100;
                form.S.ImmuneUsers["immb"] = 30;
                form.S.ImmuneUsers["immc"] = 10;
                form.TimeoutUser("X", "imma", 30);
                form.TimeoutUser("X", "immb", 30);
                form.TimeoutUser("X", "immc", 30);
            });
            Sent(mark, "X just tried to time out imma but they were immune. They have 70 seconds of immunity left.");
            Sent(mark, "/me X just tried to time out immb and used the last of their immunity.");
            Sent(mark, "/me X just used the last of immc's immunity and timed them out for 20 seconds.");
            Sent(mark, "/timeout immc 20 X redeemed timeout.");
            // Only immc is actually timed out.
            Assert.DoesNotContain(App.Twitch.Since(mark), x => x.Contains(":/timeout imma") || x.Contains(":/timeout immb"));
            App.Ui(() =>
            {
                Assert.Equal(70L, form.S.ImmuneUsers["imma"]);
                Assert.False(form.S.ImmuneUsers.ContainsKey("immb"));
                Assert.False(form.S.ImmuneUsers.ContainsKey("immc"));
            });
        }

        [Fact]
        public void D_Rule_RandomPools()
        {
            App.Login();
            var form = App.Form;
            // Waits until the mod and staff lists have been loaded, so the exclusions below can
            // take effect.
            Assert.True(App.WaitFor(() => form.Mods.Contains("modmia") && form.Staff.Contains("staffstu")));
            App.Ui(() =>
            {
                form.SettingsF.CommunityVIPCB.Checked = true;
                form.SettingsF.CommunityVIPMaxNUD.Value = 2;
                form.ModsExemptTimeoutCB.Checked = true;
                form.S.ExcludedUsers.Add("poolx");
                form.Chatters.Clear();
                foreach (var name in new[] { "streamer", "staffstu", "modmia", "poola", "poolb" })
                    form.Chatters[name] = DateTime.Now;
                // Last spoke 61 minutes ago, outside the hour window, so left out of the pool.
                form.Chatters["poolold"] = DateTime.Now.AddMinutes(-61);
            });
            try
            {
                // Not the owner, staff, an excluded user (the cheerer), a mod while mods are
                // exempt, nor anyone silent for an hour. Five asked, two allowed: 150 bits each.
                int mark = Chat("poolx", "Cheer300 !timeout ?5");
                // 300 bits split between the two drawn viewers.
                Sent(mark, "/me poolx randomly gave 30 seconds of timeout to 2 viewers: poola, poolb");

                // The pool's size caps the draw too.
                App.Ui(() => form.Chatters.Remove("poolb"));
                // The count may also be written after the question mark.
                mark = Chat("poolx", "Cheer300 !timeout 5?");
                Sent(mark, "/me poolx randomly gave 30 seconds of timeout to 1 viewers: poola");

                // The VIP pool leaves out mods whatever the setting, and keeps staff.
                App.Ui(() =>
                {
                    form.ModsExemptTimeoutCB.Checked = false;
                    form.Chatters.Clear();
                    form.Chatters["modmia"] = DateTime.Now;
                    form.Chatters["staffstu"] = DateTime.Now;
                    form.Chatters["poolv"] = DateTime.Now;
                });
                // A space between the question mark and the count is accepted; modmia is left out,
                // so only poolv and staffstu remain.
                mark = Chat("poolx", "Cheer200 !vip ? 3");
                Sent(mark, "/me poolx gifted 60 seconds VIP to 2 viewers: poolv, staffstu");
            }
            finally
            {
                // Restores the community VIP settings, mod exemption and exclusion list the other
                // tests expect.
                App.Ui(() =>
                {
                    form.SettingsF.CommunityVIPCB.Checked = false;
                    form.SettingsF.CommunityVIPMaxNUD.Value = 20;
                    form.ModsExemptTimeoutCB.Checked = false;
                    form.S.ExcludedUsers.Remove("poolx");
                });
            }
        }

        [Fact]
        public void D_Rule_EndsStack()
        {
            App.Login();
            var form = App.Form;
            int mark = App.Twitch.Mark();
            // A second VIP gift adds to the end; /vip goes out once.
            var first = App.Ui(() =>
            {
                // The first call grants VIP and records its end; the second adds 60 seconds to
                // that end.
                form.ToggleVIPUser("stacky", 60);
                var end = form.S.VIPUsers["stacky"];
                form.ToggleVIPUser("stacky", 60);
                return end;
            });
            Assert.Equal(first.AddSeconds(60), App.Ui(() => form.S.VIPUsers["stacky"]));

            // Likewise VIP taken from a VIP with the toggle on.
            Assert.True(App.WaitFor(() => form.VIPs.Contains("vipvic")));
            // With the toggle on, calling ToggleVIPUser on an existing VIP removes VIP for the
            // period and records its end in RemovedVIPUsers.
            App.Ui(() => form.VIPToggleCB.Checked = true);
            var removed = App.Ui(() =>
            {
                form.ToggleVIPUser("vipvic", 60);
                var end = form.S.RemovedVIPUsers["vipvic"];
                form.ToggleVIPUser("vipvic", 60);
                return end;
            });
            App.Ui(() => form.VIPToggleCB.Checked = false);
            Assert.Equal(removed.AddSeconds(60), App.Ui(() => form.S.RemovedVIPUsers["vipvic"]));
            Sent(mark, "/unvip vipvic");
            NotSent(mark, "/nothing");
            // Exactly one /vip and one /unvip since the mark, despite two calls each.
            Assert.Single(App.Twitch.Since(mark), x => x.EndsWith(":/vip stacky"));
            Assert.Single(App.Twitch.Since(mark), x => x.EndsWith(":/unvip vipvic"));

            // Emote-only and subscriber-only periods bought while running extend their end.
            var emoteEnd = DateTime.Now.AddSeconds(100);
            var subsEnd = DateTime.Now.AddSeconds(200);
            App.Ui(() =>
            {
                form.S.EmoteOnlyTimeout = emoteEnd;
                form.S.SubscriberOnlyTimeout = subsEnd;
                form.S.RewardEmoteOnlyLevels["stackemote"] = 25;
                form.S.RewardSubscriberOnlyLevels["stacksubs"] = 35;
                form.Rewards.EmoteOnlyEnabledCB.Checked = true;
                form.Rewards.SubscriberOnlyEnabledCB.Checked = true;
            });
            App.Twitch.Send("redeem viewvin stackemote Emotes");
            App.Twitch.Send("redeem viewvin stacksubs Subs");
            // Each end grows by its reward's seconds: 25 for emote-only and 35 for
            // subscriber-only.
            Assert.True(App.WaitFor(() => form.S.EmoteOnlyTimeout == emoteEnd.AddSeconds(25) && form.S.SubscriberOnlyTimeout == subsEnd.AddSeconds(35)));
            App.Ui(() =>
            {
                // Clears both periods and ends vipvic's removal period at the current time.
                form.S.EmoteOnlyTimeout = null;
                form.S.SubscriberOnlyTimeout = null;
                form.S.RemovedVIPUsers["vipvic"] = DateTime.Now;
            });
        }

        [Fact]
        public void D_Rule_SettingsLoadCleanUp()
        {
            // Keeps the current file so the finally block can write it back.
            string file = Path.Combine(App.SettingsFolder, "Settings.json");
            string kept = File.ReadAllText(file);
            try
            {
                // Zero fields go, and of equal starting amounts the first stays; one list left
                // keeps the other empty.
                File.WriteAllText(file, "{\"TimeoutLevels\":[{\"Bits\":100,\"MaxBits\":200,\"Seconds\":5},{\"Bits\":0,\"MaxBits\":10,\"Seconds\":5},{\"Bits\":300,\"MaxBits\":400,\"Seconds\":0},{\"Bits\":100,\"MaxBits\":900,\"Seconds\":9},{\"Bits\":500,\"MaxBits\":0,\"Seconds\":9}]}");
                var s = App.Ui(() => Settings.Load());
                Assert.Equal(new[] { "100 - 200 bits: 5 seconds" }, s.TimeoutLevels.Select(x => x.ToString()));
                Assert.Empty(s.VIPLevels);

                // Both lists empty after the clean-up: the first-run levels.
                File.WriteAllText(file, "{\"TimeoutLevels\":[{\"Bits\":0,\"MaxBits\":10,\"Seconds\":5}],\"VIPLevels\":[{\"Bits\":5,\"MaxBits\":9,\"Seconds\":0}]}");
                s = App.Ui(() => Settings.Load());
                Assert.Equal(5, s.TimeoutLevels.Count);
                Assert.Equal(4, s.VIPLevels.Count);
            }
            finally
            {
                File.WriteAllText(file, kept);
            }
        }

        [Fact]
        public void D_Rule_PubSubParsing()
        {
            App.Login();
            var subs = new List<string>();
            var gifts = new List<string>();
            var images = new List<string>();
            // A fresh instance with no connection; frames are fed to its private message handler
            // directly.
            var pubsub = new TwitchPubSub();
            pubsub.SubscriptionReceived += (s, context, id, login, name, tier, cumulative, streak, message) => subs.Add($"{context} {login} T{tier} {cumulative} {streak} '{message}'");
            pubsub.GiftSubscriptionReceived += (s, context, id, login, name, rid, rlogin, rname, tier, months) => gifts.Add($"{context} {id} '{login}' {rlogin} T{tier} {months}");
            pubsub.RewardRedeemed += (s, channel, reward, title, cost, id, login, name, message, image) => images.Add(image);
            var receive = typeof(TwitchPubSub).GetMethod("ws_MessageReceived", BindingFlags.Instance | BindingFlags.NonPublic);
            // Wraps the message as a JSON string inside a MESSAGE frame whose topic carries the
            // suffix ".1001".
            Action<string, string> frame = (topic, message) => receive.Invoke(pubsub, new object[] { null, new MessageReceivedEventArgs(Newtonsoft.Json.JsonConvert.SerializeObject(new { type = "MESSAGE", data = new { topic = topic + ".1001", message } })) });

            // No months and no message: months come out as -1 and the message as empty; plan 3000
            // is tier 3.
            frame("channel-subscribe-events-v1", "{\"user_id\":\"5\",\"user_name\":\"a\",\"display_name\":\"A\",\"sub_plan\":\"3000\",\"context\":\"extendsub\"}");
            // Prime is reported as tier 1.
            frame("channel-subscribe-events-v1", "{\"user_id\":\"5\",\"user_name\":\"a\",\"display_name\":\"A\",\"sub_plan\":\"Prime\",\"context\":\"resub\",\"cumulative-months\":4,\"streak-months\":2,\"sub_message\":{\"message\":\"hi\"}}");
            // No gifter fields, so the id is -1 and the login is empty; the resubgift context is
            // reported as Subgift.
            frame("channel-subscribe-events-v1", "{\"sub_plan\":\"2000\",\"context\":\"resubgift\",\"recipient_id\":\"6\",\"recipient_user_name\":\"b\",\"recipient_display_name\":\"B\"}");
            Assert.Equal(new[] { "Sub a T3 -1 -1 ''", "Resub a T1 4 2 'hi'" }, subs);
            Assert.Equal(new[] { "Subgift -1 '' b T2 -1" }, gifts);

            // The custom image before the default one, each from its largest size.
            string reward = "{{\"type\":\"reward-redeemed\",\"data\":{{\"redemption\":{{\"user\":{{\"id\":\"5\",\"login\":\"a\",\"display_name\":\"A\"}},\"reward\":{{\"id\":\"r\",\"channel_id\":\"1001\",\"title\":\"T\",\"cost\":1,\"image\":{0},\"default_image\":{{\"url_1x\":\"d1\",\"url_4x\":\"d4\"}}}}}}}}}}";
            frame("channel-points-channel-v1", string.Format(reward, "{\"url_1x\":\"c1\",\"url_2x\":\"c2\"}"));
            frame("channel-points-channel-v1", string.Format(reward, "null"));
            // c2 is the largest custom size; with the custom image null, the default's largest,
            // d4, is used.
            Assert.Equal(new[] { "c2", "d4" }, images);

            // An error RESPONSE from the server reaches the error handler.
            App.TakeDialogs();
            // The wait below expects an error dialogue naming ERR_BADAUTH in reply to this listen.
            App.Form.TPS.Listen(2003, "streamertoken");
            Assert.True(App.WaitFor(() => App.Dialogs.Any(x => x.StartsWith("Error in TwitchPubSub") && x.Contains("ERR_BADAUTH"))));
        }

        [Fact]
        public void D_Rule_RewardKindsOrder()
        {
            App.Login();
            var form = App.Form;
            // The window refuses one id in two kinds; a settings file can still hold it.
            App.Ui(() =>
            {
                // The same id in both kinds: the timeout kind is tried first.
                form.S.RewardTimeoutLevels["both"] = 12;
                form.S.RewardVIPLevels["both"] = 13;
                form.Rewards.TimeoutEnabledCB.Checked = true;
                form.Rewards.VIPEnabledCB.Checked = true;
            });
            int mark = App.Twitch.Mark();
            App.Twitch.Send("redeem ordvip both Both ordtarget");
            Sent(mark, "/timeout ordtarget 12 ordvip redeemed timeout.");
            NotSent(mark, "/vip ordtarget");
            // A kind switched off gives way to the next.
            App.Ui(() => form.Rewards.TimeoutEnabledCB.Checked = false);
            App.Twitch.Send("redeem ordvip both Both ordtarget");
            Sent(mark, "/vip ordtarget");
            // Restores the enabled kind and removes the shared id.
            App.Ui(() =>
            {
                form.Rewards.TimeoutEnabledCB.Checked = true;
                form.S.RewardTimeoutLevels.Remove("both");
                form.S.RewardVIPLevels.Remove("both");
            });
        }

        [Fact]
        public void D_Rule_ChatLinesAndChannelNames()
        {
            App.Login();
            var form = App.Form;
            int mark = App.Twitch.Mark();
            // Line breaks become spaces, and the text is cut to 500 bytes of UTF-8.
            App.Ui(() => form.Bot.SendMessage("Streamer", new string('é', 300) + "\nsecond"));
            string line = App.Twitch.WaitFor(mark, "PRIVMSG #streamer :é");
            Assert.EndsWith(":" + new string('é', 250), line);

            // A channel is one entry whatever its case or "#".
            App.Ui(() => form.Bot.JoinChannel("#Streamer"));
            App.Ui(() => form.Bot.LeaveChannel("STREAMER"));
            App.Twitch.WaitFor(mark, "PART #streamer");
            App.Ui(() => form.Bot.JoinChannel("Streamer"));
            App.Twitch.WaitFor(mark, "JOIN #streamer");
            // Only the rejoin after PART sent a JOIN.
            Assert.Single(App.Twitch.Since(mark), x => x.Contains("JOIN #streamer"));
        }
    }
}
