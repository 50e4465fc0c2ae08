using System;
using System.Threading;
using Xunit;

namespace SelloutBits.Tests
{
    public partial class Jobs
    {
        [Fact]
        public void C_Job05_ReconnectReplacesTheChatConnection()
        {
            App.Login();
            int mark = App.Twitch.Mark();
            // Pressing Login again while logged in makes the program leave the channel and sign in
            // afresh. Each of the three waits searches from the same mark, so they prove that the
            // lines came, not their order.
            App.Ui(() => App.Form.LoginBtn.PerformClick());
            App.Twitch.WaitFor(mark, "PART #streamer");
            App.Twitch.WaitFor(mark, "NICK streamer");
            App.Twitch.WaitFor(mark, "JOIN #streamer");

            mark = App.Twitch.Mark();
            App.Twitch.Send("reconnect");
            App.Twitch.WaitFor(mark, "NICK streamer", 20000);
            App.Twitch.WaitFor(mark, "JOIN #streamer");
            Assert.True(App.Ui(() => App.Form.Bot.Connected));

            // PubSub listens again on a new socket, and only that socket's heartbeat pings it:
            // one PING a minute, not one more for the old socket's loop.
            App.Twitch.WaitFor(mark, "\"auth_token\": \"streamertoken\"", 20000);
            // The pause lets the new socket's first ping go by before the mark is taken, so the
            // 60.5 second window that follows holds one heartbeat interval.
            Thread.Sleep(1500);
            mark = App.Twitch.Mark();
            Thread.Sleep(60500);
            Assert.Single(App.Twitch.Since(mark), x => x.Contains("\"PING\""));

            // A PubSub socket that the server drops is replaced, and listens again.
            using (var dropping = StandIn.Start(null))
            {
                Environment.SetEnvironmentVariable("TWITCH_PUBSUB", dropping.Addresses()["TWITCH_PUBSUB"]);
                new TwitchPubSub().Listen(1001, "streamertoken");
                dropping.WaitFor(0, "\"auth_token\": \"streamertoken\"");
                App.Twitch.PointProgramAtIt();
                mark = App.Twitch.Mark();
            }
            App.Twitch.WaitFor(mark, "\"auth_token\": \"streamertoken\"", 20000);
        }

        [Fact]
        public void C_Job06_CheerTimeout()
        {
            App.Login();
            var form = App.Form;
            int mark = Chat("subsam", "Cheer100 !timeout @ViewVin");
            // The reason carries the cheerer's display name SubSam, while the target @ViewVin is
            // sent lowercased without the @.
            Sent(mark, "/timeout viewvin 30 SubSam redeemed timeout.");

            // A mod is timed out too, and noted to be unbanned and made a mod again.
            Assert.True(App.WaitFor(() => form.Mods.Contains("modmia")));
            mark = Chat("subsam", "Cheer100 !timeout @modmia");
            Sent(mark, "/timeout modmia 30");
            Assert.True(App.Ui(() => form.S.BannedMods.ContainsKey("modmia")));

            // With community mode on, "?" picks a random chatter: here the only one, the cheerer.
            App.Ui(() => form.SettingsF.CommunityVIPCB.Checked = true);
            // Clearing the chatters leaves randy, added by its own cheer, as the only possible
            // pick, so the announcement lists one viewer.
            App.Ui(() => form.Chatters.Clear());
            mark = Chat("randy", "Cheer100 !timeout ?");
            Sent(mark, "/timeout randy 30");
            Sent(mark, "/me randy randomly gave 30 seconds of timeout to 1 viewers: randy");
            App.Ui(() => form.SettingsF.CommunityVIPCB.Checked = false);
        }

        [Fact]
        public void C_Job07_CheerVipAndVipToggle()
        {
            App.Login();
            var form = App.Form;
            int mark = Chat("subsam", "Cheer100 !vip @folfay");
            Sent(mark, "/vip folfay");
            Assert.True(App.Ui(() => form.S.VIPUsers.ContainsKey("folfay")));
            // The next ".vips" reply lists the new VIP.
            Assert.True(App.WaitFor(() => form.VIPs.Contains("folfay")));

            // With the toggle on, a VIP loses VIP for the time instead.
            Assert.True(App.WaitFor(() => form.VIPs.Contains("vipvic")));
            App.Ui(() => form.VIPToggleCB.Checked = true);
            mark = Chat("subsam", "Cheer100 !vip @vipvic");
            Sent(mark, "/unvip vipvic");
            Assert.True(App.Ui(() => form.S.RemovedVIPUsers.ContainsKey("vipvic")));
            App.Ui(() => form.VIPToggleCB.Checked = false);
        }

        [Fact]
        public void C_Job08_CheerImmunityIsBoughtStackedAndAnnounced()
        {
            App.Login();
            var form = App.Form;
            App.Ui(() => form.SettingsF.TimeoutImmunityCB.Checked = true);
            int mark = Chat("buyer", "Cheer100 !immunity @immy");
            // Each Cheer100 buys 30 seconds. The second gift to immy stacks 30 + 30 = 60, the
            // value the assert reads back at the end.
            Sent(mark, "/me buyer has gifted immy immunity from cheer timeouts. They now have 30 seconds worth of immunity.");
            Sent(mark, "/timeout immy 30");
            mark = Chat("buyer", "Cheer100 !immunity @immy");
            Sent(mark, "/me buyer has gifted immy immunity from cheer timeouts. They now have 60 seconds worth of immunity.");
            // Bought for oneself, it is announced so, and the buyer is timed out for as long.
            mark = Chat("buyer", "Cheer100 !immunity");
            Sent(mark, "/me buyer now has 30 seconds worth of immunity from cheer timeouts.");
            Sent(mark, "/timeout buyer 30");
            // The self-bought 30 seconds go to buyer, so immy's total stays at 60.
            Assert.Equal(60L, App.Ui(() => form.S.ImmuneUsers["immy"]));
            App.Ui(() => form.SettingsF.TimeoutImmunityCB.Checked = false);
        }

        [Fact]
        public void C_Job09_EmoteOnlyChance()
        {
            App.Login();
            var settings = App.Form.SettingsF;
            App.Ui(() =>
            {
                settings.EmoteOnlyChatMessageTxt.Text = "Emotes only now!";
                settings.EmoteChanceXNUD.Value = 1;
                settings.EmoteChanceYNUD.Value = 2;
                settings.EmoteChanceSubsCB.Checked = true;
                settings.EmoteOnlyMinimumBitsNUD.Value = 100;
                settings.EmoteOnlyLengthNUD.Value = 60;
                settings.EmoteOnlyCB.Checked = true;
            });
            // 1 in 2, halved for a subscriber: 1 in 1.
            int mark = Chat("subsam", "Cheer100 hello");
            Sent(mark, "Emotes only now!");
            Sent(mark, "/emoteonly");
            Assert.True(App.Ui(() => App.Form.S.EmoteOnlyTimeout.HasValue));
            // Under the minimum nothing happens.
            mark = Chat("subsam", "Cheer99 hello");
            // The setting is switched off before NotSent runs, so it is already off for the later
            // tests even if that check fails.
            App.Ui(() => settings.EmoteOnlyCB.Checked = false);
            NotSent(mark, "Emotes only now!");
        }

        [Fact]
        public void C_Job10_ChatTracking()
        {
            App.Login();
            var form = App.Form;
            Chat("modmo", "hi");
            Chat("staffstu", "hello");
            Chat("niko", "yo");
            Chat("subsam", "hey");
            // Waits for the last two chatters to be tracked before the checks, which then run
            // together on the UI thread.
            Assert.True(App.WaitFor(() => form.Chatters.ContainsKey("subsam") && form.Chatters.ContainsKey("niko")));
            App.Ui(() =>
            {
                Assert.Contains("modmo", form.Mods);
                Assert.Contains("staffstu", form.Staff);
                // The foreign display name ニコ is mapped back to the login name niko.
                Assert.Equal("niko", form.ForeignNames["ニコ"]);
                Assert.True(form.SubMap[2003]);
                Assert.False(form.SubMap[2007]);
            });
        }

        [Fact]
        public void C_Job11_ExpiriesAreActedOn()
        {
            App.Login();
            var form = App.Form;
            int mark = App.Twitch.Mark();
            App.Ui(() =>
            {
                // One second in the past makes each entry already due, and the chatter two hours
                // back is old enough that the final assert expects it to be dropped.
                var past = DateTime.Now.AddSeconds(-1);
                form.S.BannedMods["modmia"] = past;
                form.S.VIPUsers["folfay"] = past;
                form.S.RemovedVIPUsers["vipvic"] = past;
                form.S.EmoteOnlyTimeout = past;
                form.S.SubscriberOnlyTimeout = past;
                form.Chatters["oldie"] = DateTime.Now.AddHours(-2);
            });
            // Each command is awaited before the state is asserted, so the clearing that goes with
            // it has had time to happen.
            Sent(mark, "/unban modmia");
            Sent(mark, "/mod modmia");
            Sent(mark, "/unvip folfay");
            Sent(mark, "/vip vipvic");
            Sent(mark, "/emoteonlyoff");
            Sent(mark, "/subscribersoff");
            App.Ui(() =>
            {
                Assert.Empty(form.S.BannedMods);
                Assert.False(form.S.VIPUsers.ContainsKey("folfay"));
                Assert.Null(form.S.EmoteOnlyTimeout);
                Assert.False(form.Chatters.ContainsKey("oldie"));
            });
        }
    }
}
