#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperSocket.ClientEngine;
using WebSocket4Net;

namespace SelloutBits
{
    public class TwitchPubSub
    {
        public delegate void SubscriptionReceivedEventHandler(
          TwitchPubSub sender,
          TwitchPubSub.SubscriptionContext Context,
          int UserId,
          string UserName,
          string DisplayName,
          short Tier,
          int CumulativeMonths,
          int StreakMonths,
          string Message);

        public delegate void GiftSubscriptionReceivedEventHandler(
          TwitchPubSub sender,
          TwitchPubSub.SubscriptionContext Context,
          int UserId,
          string UserName,
          string DisplayName,
          int RecipientUserId,
          string RecipientUserName,
          string RecipientDisplayName,
          short Tier,
          int Months);

        public enum SubscriptionContext
        {
            Sub,
            Resub,
            Subgift,
            Anonsubgift,
        }

        public delegate void RawMessageEventHandler(TwitchPubSub sender, string message);

        public delegate void ErrorThrownEventHandler(TwitchPubSub sender, Exception ex);

        public delegate void RewardRedeemedEventHandler(
          TwitchPubSub sender,
          long ChannelId,
          string RewardId,
          string RewardTitle,
          int Cost,
          int UserId,
          string UserName,
          string DisplayName,
          string Message,
          string ImageUrl);

        public delegate void BitsReceivedEventHandler(
          TwitchPubSub sender,
          int BitCount,
          string Message,
          bool IsAnonymouse,
          int UserId,
          string UserName);

        [AccessedThroughProperty(nameof(ws))]
        private WebSocket _ws;
        private Dictionary<int, string> Channels;
        private DateTime? LastPong;
        private RawMessageEventHandler RawMessageEvent;

        public event RawMessageEventHandler RawMessage
        {
            add
            {
                this.RawMessageEvent = (RawMessageEventHandler) Delegate.Combine((Delegate) this.RawMessageEvent, (Delegate) value);
            }

            remove
            {
                this.RawMessageEvent = (RawMessageEventHandler) Delegate.Remove((Delegate) this.RawMessageEvent, (Delegate) value);
            }
        }

        private ErrorThrownEventHandler ErrorThrownEvent;

        public event ErrorThrownEventHandler ErrorThrown
        {
            add
            {
                this.ErrorThrownEvent = (ErrorThrownEventHandler) Delegate.Combine((Delegate) this.ErrorThrownEvent, (Delegate) value);
            }

            remove
            {
                this.ErrorThrownEvent = (ErrorThrownEventHandler) Delegate.Remove((Delegate) this.ErrorThrownEvent, (Delegate) value);
            }
        }

        private RewardRedeemedEventHandler RewardRedeemedEvent;

        public event RewardRedeemedEventHandler RewardRedeemed
        {
            add
            {
                this.RewardRedeemedEvent = (RewardRedeemedEventHandler) Delegate.Combine((Delegate) this.RewardRedeemedEvent, (Delegate) value);
            }

            remove
            {
                this.RewardRedeemedEvent = (RewardRedeemedEventHandler) Delegate.Remove((Delegate) this.RewardRedeemedEvent, (Delegate) value);
            }
        }

        private BitsReceivedEventHandler BitsReceivedEvent;

        public event BitsReceivedEventHandler BitsReceived
        {
            add
            {
                this.BitsReceivedEvent = (BitsReceivedEventHandler) Delegate.Combine((Delegate) this.BitsReceivedEvent, (Delegate) value);
            }

            remove
            {
                this.BitsReceivedEvent = (BitsReceivedEventHandler) Delegate.Remove((Delegate) this.BitsReceivedEvent, (Delegate) value);
            }
        }

        private SubscriptionReceivedEventHandler SubscriptionReceivedEvent;

        public event SubscriptionReceivedEventHandler SubscriptionReceived
        {
            add
            {
                this.SubscriptionReceivedEvent = (SubscriptionReceivedEventHandler) Delegate.Combine((Delegate) this.SubscriptionReceivedEvent, (Delegate) value);
            }

            remove
            {
                this.SubscriptionReceivedEvent = (SubscriptionReceivedEventHandler) Delegate.Remove((Delegate) this.SubscriptionReceivedEvent, (Delegate) value);
            }
        }

        private GiftSubscriptionReceivedEventHandler GiftSubscriptionReceivedEvent;

        public event GiftSubscriptionReceivedEventHandler GiftSubscriptionReceived
        {
            add
            {
                this.GiftSubscriptionReceivedEvent = (GiftSubscriptionReceivedEventHandler) Delegate.Combine((Delegate) this.GiftSubscriptionReceivedEvent, (Delegate) value);
            }

            remove
            {
                this.GiftSubscriptionReceivedEvent = (GiftSubscriptionReceivedEventHandler) Delegate.Remove((Delegate) this.GiftSubscriptionReceivedEvent, (Delegate) value);
            }
        }

        public TwitchPubSub()
        {
            this.ws = (WebSocket) null;
            this.Channels = new Dictionary<int, string>();
            this.LastPong = new DateTime?();
            this.ws = new WebSocket(Globals.PubSubAddress);
            this.ws.Open();
        }

        /// <summary>
        /// Setting this property detaches the handlers from the old socket and attaches them to the
        /// new one. Assigning null therefore detaches everything, so a replaced socket raises no
        /// further events here.
        /// </summary>
        private WebSocket ws
        {
            get
            {
                return this._ws;
            }

            // The setter is synchronized because the socket can be swapped from the reconnect task
            // and from the Closed handler on different threads.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(this.ws_Opened);
                EventHandler<MessageReceivedEventArgs> eventHandler2 = new EventHandler<MessageReceivedEventArgs>(this.ws_MessageReceived);
                EventHandler<ErrorEventArgs> eventHandler3 = new EventHandler<ErrorEventArgs>(this.ws_Error);
                EventHandler eventHandler4 = new EventHandler(this.ws_Closed);
                WebSocket ws = this._ws;
                if (ws != null)
                {
                    ws.Opened -= eventHandler;
                    ws.Error -= eventHandler3;
                    ws.MessageReceived -= eventHandler2;
                    ws.Closed -= eventHandler4;
                }

                this._ws = value;
                WebSocket ws2 = this._ws;
                if (ws2 != null)
                {
                    ws2.Opened += eventHandler;
                    ws2.Error += eventHandler3;
                    ws2.MessageReceived += eventHandler2;
                    ws2.Closed += eventHandler4;
                }
            }
        }

        private void HeartbeatLoop(WebSocket socket)
        {
            // The loop ends as soon as its socket is replaced or closed. Each Opened event starts
            // a fresh loop for the socket that opened, so only one runs per live socket.
            while (Globals.CheckInstance() && this.ws == socket && socket.State == WebSocketState.Open)
            {
                DateTime? lastPong = this.LastPong;
                // LastPong stays null until the first PONG arrives, so a server that never answers
                // any ping never triggers this reconnect. Once a PONG is seen, two silent minutes
                // since it force a reconnect; with a sixty second sleep that is noticed on the
                // second or third pass.
                if (lastPong.HasValue && (DateAndTime.Now - lastPong.GetValueOrDefault()).TotalMilliseconds > 120000.0)
                {
                    // The reconnect runs on its own task because it replaces ws, and this loop
                    // ends on its next check once its socket is no longer the current one.
                    var task = new Task(() =>
                    {
                        this.reconnect();
                    });
                    task.ContinueWith(Globals.HandleTaskError,
                        TaskContinuationOptions.OnlyOnFaulted);
                    task.Start();
                }
                else
                    socket.Send("{\"type\": \"PING\"}");
                // One ping per minute. The loop only checks the socket state after each sleep, so
                // a closed socket can hold this thread for up to a minute.
                Thread.Sleep(60000);
            }
        }

        private void ws_Opened(object sender, EventArgs e)
        {
            // The heartbeat starts before the LISTEN messages are sent and runs on a pool thread,
            // so the Opened handler returns without blocking the socket's event thread.
            var task = new Task(() => HeartbeatLoop((WebSocket) sender));
            task.ContinueWith(Globals.HandleTaskError,
                TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
            // Every stored channel is subscribed again on each open. This is what restores all
            // topics after a reconnect, because the new socket starts with no subscriptions. The
            // channels are copied under the lock, since Listen and Unlisten change them from the
            // window's thread.
            KeyValuePair<int, string>[] channels;
            lock (this.Channels)
                channels = this.Channels.ToArray();
            foreach (KeyValuePair<int, string> channel in channels)
            {
                JObject jobject1 = new JObject();
                jobject1["type"] = (JToken)"LISTEN";
                JObject jobject2 = new JObject();
                JArray jarray = new JArray();
                jarray.Add((JToken)("channel-points-channel-v1." + channel.Key.ToString()));
                jarray.Add((JToken)("channel-bits-events-v2." + channel.Key.ToString()));
                jarray.Add((JToken)("channel-subscribe-events-v1." + channel.Key.ToString()));
                jobject2["topics"] = (JToken)jarray;
                jobject2["auth_token"] = (JToken)channel.Value;
                jobject1["data"] = (JToken)jobject2;
                this.ws.Send(((object)jobject1).ToString());
            }
        }

        public void Listen(int UserId, string OAuth)
        {
            // The cap is fifty channels, so that three topics each make at most one hundred fifty
            // topics per connection. A duplicate user id is ignored, so its stored token is never
            // replaced.
            if (this.Channels.ContainsKey(UserId) || this.Channels.Count >= 50)
                return;
            // The channel is stored even while the socket is closed; ws_Opened sends its LISTEN
            // later.
            lock (this.Channels)
                this.Channels[UserId] = OAuth;
            if (this.ws == null || this.ws.State != WebSocketState.Open)
                return;
            JObject jobject1 = new JObject();
            jobject1["type"] = (JToken)"LISTEN";
            JObject jobject2 = new JObject();
            JArray jarray = new JArray();
            jarray.Add((JToken)("channel-points-channel-v1." + UserId.ToString()));
            jarray.Add((JToken)("channel-bits-events-v2." + UserId.ToString()));
            jarray.Add((JToken)("channel-subscribe-events-v1." + UserId.ToString()));
            jobject2["topics"] = (JToken)jarray;
            jobject2["auth_token"] = (JToken)OAuth;
            jobject1["data"] = (JToken)jobject2;
            this.ws.Send(((object)jobject1).ToString());
        }

        /// <summary>
        /// The topics are dropped locally even when no UNLISTEN could be sent. Any reconnect after
        /// that will not subscribe them again.
        /// </summary>
        public void Unlisten(int UserId)
        {
            if (!this.Channels.ContainsKey(UserId))
                return;
            if (this.ws != null && this.ws.State == WebSocketState.Open)
            {
                JObject jobject1 = new JObject();
                jobject1["type"] = (JToken)"UNLISTEN";
                JObject jobject2 = new JObject();
                JArray jarray = new JArray();
                jarray.Add((JToken)("channel-points-channel-v1." + UserId.ToString()));
                jarray.Add((JToken)("channel-bits-events-v2." + UserId.ToString()));
                jarray.Add((JToken)("channel-subscribe-events-v1." + UserId.ToString()));
                jobject2["topics"] = (JToken)jarray;
                // UNLISTEN sends the same token that was used for LISTEN. It is read before the
                // entry is removed below.
                jobject2["auth_token"] = (JToken)this.Channels[UserId];
                jobject1["data"] = (JToken)jobject2;
                this.ws.Send(((object)jobject1).ToString());
            }
            lock (this.Channels)
                this.Channels.Remove(UserId);
        }

        private void ws_Error(object sender, ErrorEventArgs e)
        {
            ErrorThrownEventHandler errorThrownEvent = this.ErrorThrownEvent;
            if (errorThrownEvent == null)
                return;
            errorThrownEvent(this, e.Exception);
        }

        private void ws_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Every frame is passed on raw before parsing, including frames that later fail to
            // parse.
            RawMessageEventHandler rawMessageEvent = this.RawMessageEvent;
            if (rawMessageEvent != null)
                rawMessageEvent(this, e.Message);
            // Any parse or cast failure below is routed to Globals.HandleError and goes no
            // further, so one bad frame never breaks the receive loop.
            try
            {
                JObject jobject = JObject.Parse(e.Message);
                string s = jobject["type"].ToString();
                if (Operators.CompareString(s, "PONG", false) == 0)
                {
                    // Any PONG resets the reply clock, whichever ping it answers.
                    this.LastPong = new DateTime?(DateAndTime.Now);
                }
                else if (Operators.CompareString(s, "RECONNECT", false) == 0)
                {
                    // The server asks for a reconnect; it is done off this receive thread because
                    // reconnect closes and disposes the socket that raised this event.
                    var task = new Task(() =>
                    {
                        this.reconnect();
                    });
                    task.ContinueWith(Globals.HandleTaskError,
                        TaskContinuationOptions.OnlyOnFaulted);
                    task.Start();
                }
                else if (Operators.CompareString(s, "RESPONSE", false) == 0)
                {
                    // A RESPONSE with a missing or blank error acknowledges a LISTEN or UNLISTEN
                    // and is ignored.
                    if (!jobject.ContainsKey("error") || string.IsNullOrWhiteSpace(jobject["error"].ToString()))
                        return;
                    ErrorThrownEventHandler errorThrownEvent = this.ErrorThrownEvent;
                    if (errorThrownEvent == null)
                        return;
                    errorThrownEvent(this, new Exception(jobject["error"].ToString()));
                }
                else if (Operators.CompareString(s, "MESSAGE", false) == 0)
                {
                    JObject jobject2 = (JObject)jobject["data"];
                    // Only the part before the first dot is compared, so
                    // "channel-bits-events-v2.123" matches the bits branch for any channel.
                    string s2 = jobject2["topic"].ToString().Split('.')[0];

                    if (Operators.CompareString(s2, "channel-points-channel-v1", false) == 0)
                    {
                        // The message field is itself a JSON string and has to be parsed a second
                        // time.
                        JObject jobject3 = JObject.Parse(jobject2["message"].ToString());
                        if (Operators.CompareString(jobject3["type"].ToString(), "reward-redeemed", false) == 0)
                        {
                            JObject jobject4 = (JObject) jobject3["data"];
                            JObject jobject5 = (JObject) jobject4["redemption"];
                            JObject jobject6 = (JObject) jobject5["user"];
                            JObject jobject7 = (JObject) jobject5["reward"];
                            long result;

                            // channel_id is a string in the payload, so it is parsed here, and a
                            // failure falls to the catch below.
                            if (!long.TryParse(jobject7["channel_id"].ToString().Trim(), out result))
                                throw new Exception("Error converting channel_id");

                            // Image choice goes from largest to smallest size, the custom image
                            // first and then default_image. If none is found, ImageUrl stays
                            // empty.
                            string ImageUrl = "";
                            if (jobject7.ContainsKey("image") && jobject7["image"].Type == JTokenType.Object)
                            {
                                JObject image = (JObject) jobject7["image"];
                                if (image.ContainsKey("url_4x"))
                                    ImageUrl = image["url_4x"].ToString();
                                else if (image.ContainsKey("url_2x"))
                                    ImageUrl = image["url_2x"].ToString();
                                else if (image.ContainsKey("url_1x"))
                                    ImageUrl = image["url_1x"].ToString();
                            }

                            if (string.IsNullOrWhiteSpace(ImageUrl) && jobject7.ContainsKey("default_image") && jobject7["default_image"].Type == JTokenType.Object)
                            {
                                JObject defaultImage = (JObject) jobject7["default_image"];
                                if (defaultImage.ContainsKey("url_4x"))
                                    ImageUrl = defaultImage["url_4x"].ToString();
                                else if (defaultImage.ContainsKey("url_2x"))
                                    ImageUrl = defaultImage["url_2x"].ToString();
                                else if (defaultImage.ContainsKey("url_1x"))
                                    ImageUrl = defaultImage["url_1x"].ToString();
                            }

                            RewardRedeemedEventHandler rewardRedeemedEvent = this.RewardRedeemedEvent;
                            if (rewardRedeemedEvent == null)
                                return;
                            // user_input is optional, and an empty string stands in when it is
                            // missing.
                            rewardRedeemedEvent(this, result, (string) jobject7["id"], (string) jobject7["title"], (int) jobject7["cost"], (int) jobject6["id"], (string) jobject6["login"], (string) jobject6["display_name"], (string) (jobject5.ContainsKey("user_input") ? jobject5["user_input"] : (JToken) ""), ImageUrl);
                        }
                        else
                            MessageBox.Show("Unknown response from PubSub. Send the following to Robin:" + Constants.vbCrLf + e.Message, "Unknown output", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (Operators.CompareString(s2, "channel-bits-events-v2", false) == 0)
                    {
                        JObject jobject3 = JObject.Parse(jobject2["message"].ToString());
                        // Only frames whose context is "cheer", in any letter case, are reported;
                        // all other bits contexts are dropped without a message.
                        if (!jobject3.ContainsKey("context") || !jobject3["context"].ToString().Equals("cheer", StringComparison.OrdinalIgnoreCase))
                            return;
                        bool flag = (bool) jobject3["is_anonymous"];
                        BitsReceivedEventHandler bitsReceivedEvent = this.BitsReceivedEvent;
                        if (bitsReceivedEvent == null)
                            return;
                        // For an anonymous cheer, user_id and user_name are not read. -1 and an
                        // empty name are passed in their place.
                        bitsReceivedEvent(this, (int) jobject3["bits_used"], jobject3.ContainsKey("chat_message") ? jobject3["chat_message"].ToString() : "", flag, flag ? -1 : (int) jobject3["user_id"], flag ? "" : (string) jobject3["user_name"]);
                    }
                    else if (Operators.CompareString(s2, "channel-subscribe-events-v1", false) == 0)
                    {
                        JObject jobject3 = JObject.Parse(jobject2["message"].ToString());
                        TwitchPubSub.SubscriptionContext Context;
                        // "extendsub" is folded into Sub and "resubgift" into Subgift. An unknown
                        // context is shown to the user and then dropped.
                        switch (jobject3["context"].ToString())
                        {
                            case "sub":
                            case "extendsub":
                                Context = TwitchPubSub.SubscriptionContext.Sub;
                                break;
                            case "resub":
                                Context = TwitchPubSub.SubscriptionContext.Resub;
                                break;
                            case "subgift":
                            case "resubgift":
                                Context = TwitchPubSub.SubscriptionContext.Subgift;
                                break;
                            case "anonsubgift":
                                Context = TwitchPubSub.SubscriptionContext.Anonsubgift;
                                break;
                            default:
                                MessageBox.Show("Unknown response from PubSub. Send the following to Robin:" + Constants.vbCrLf + e.Message, "Unknown output", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                        }
                        // Tier defaults to 1 for any plan other than "2000" or "3000", so "1000"
                        // and "Prime" both give 1.
                        short Tier = 1;
                        switch (jobject3["sub_plan"].ToString())
                        {
                            case "2000":
                                Tier = (short) 2;
                                break;
                            case "3000":
                                Tier = (short) 3;
                                break;
                        }
                        string left = "";
                        // sub_message is expected to be an object with a message field; if it is
                        // missing, the message is empty.
                        if (jobject3.ContainsKey("sub_message"))
                            left = jobject3["sub_message"]["message"].ToString();
                        if (Context == TwitchPubSub.SubscriptionContext.Sub || Context == TwitchPubSub.SubscriptionContext.Resub)
                        {
                            SubscriptionReceivedEventHandler subscriptionReceivedEvent = this.SubscriptionReceivedEvent;
                            if (subscriptionReceivedEvent == null)
                                return;
                            // Missing month counts become -1, so handlers can tell them apart from
                            // zero.
                            subscriptionReceivedEvent(this, Context, (int) jobject3["user_id"], (string) jobject3["user_name"], (string) jobject3["display_name"], Tier, jobject3.ContainsKey("cumulative-months") ? (int) jobject3["cumulative-months"] : -1, jobject3.ContainsKey("streak-months") ? (int) jobject3["streak-months"] : -1, left);
                        }
                        else
                        {
                            GiftSubscriptionReceivedEventHandler subscriptionReceivedEvent = this.GiftSubscriptionReceivedEvent;
                            if (subscriptionReceivedEvent == null)
                                return;
                            // The gifter fields are optional, since an anonymous gift may lack
                            // them, and take -1 or an empty string. The recipient fields are
                            // required.
                            subscriptionReceivedEvent(this, Context, jobject3.ContainsKey("user_id") ? (int) jobject3["user_id"] : -1, jobject3.ContainsKey("user_name") ? (string) jobject3["user_name"] : "", jobject3.ContainsKey("display_name") ? (string) jobject3["display_name"] : "", (int) jobject3["recipient_id"], (string) jobject3["recipient_user_name"], (string) jobject3["recipient_display_name"], Tier, jobject3.ContainsKey("months") ? (int) jobject3["months"] : -1);
                        }
                    }
                    else
                        MessageBox.Show("Unknown response from PubSub. Send the following to Robin:" + Constants.vbCrLf + e.Message, "Unknown output", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    MessageBox.Show("Unknown response from PubSub. Send the following to Robin:" + Constants.vbCrLf + e.Message, "Unknown output", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                Globals.HandleError(exception, nameof (ws_MessageReceived));
                ProjectData.ClearProjectError();
            }
        }

        private void ws_Closed(object sender, EventArgs e)
        {
            // The server or the network closed the socket. The handlers are detached through the
            // setter after the dispose, the heartbeat loop then sees its socket gone and ends, and
            // a new socket is opened as on a RECONNECT.
            this.ws.Dispose();
            this.ws = (WebSocket) null;
            var task = new Task(() =>
            {
                this.reconnect();
            });
            task.ContinueWith(Globals.HandleTaskError,
                TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        private void reconnect()
        {
            // LastPong is cleared so that the new connection starts with no silence timer until
            // its own first PONG.
            this.LastPong = new DateTime?();
            // The socket is detached through the setter before it is closed, so the Closed event
            // that Close raises no longer reaches ws_Closed. It is already gone when ws_Closed
            // started this reconnect.
            WebSocket ws = this.ws;
            this.ws = (WebSocket) null;
            if (ws != null)
            {
                ws.Close();
                ws.Dispose();
            }
            // The three second pause spaces out connection attempts; after it, nothing reconnects
            // if the application instance check fails.
            Thread.Sleep(3000);
            if (!Globals.CheckInstance())
                return;
            this.ws = new WebSocket(Globals.PubSubAddress);
            this.ws.Open();
        }
    }
}
