/*
 * Keeps one WebSocket connection to a PubSub server, subscribes it to channel-points, bits and
 * subscription topics for up to 50 channels, and turns incoming JSON frames into typed events.
 * Channels holds each user id with its token. Listen and Unlisten change it and send LISTEN or
 * UNLISTEN at once when the socket is open, while ws_Opened replays every stored channel on each
 * new socket. Each open also starts a heartbeat task that pings every minute and reconnects when
 * pongs stop. A stale pong, a RECONNECT frame or a close all lead to reconnect, which swaps in a
 * new socket through the ws setter so the handlers move with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperSocket.ClientEngine;
using WebSocket4Net;

namespace SelloutBits
{
    public class TwitchPubSub
    {
        /// <summary>
        /// Raised for new and repeat subscriptions. CumulativeMonths and StreakMonths are -1 when
        /// the frame lacks them, and Tier is 1, 2 or 3.
        /// </summary>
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

        /// <summary>
        /// Raised for gifted subscriptions. The gifter's UserId is -1 and its names are empty when
        /// the frame omits them, and Months is -1 when absent.
        /// </summary>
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

        /// <summary>
        /// Collapses the frame's context strings into four cases, so handlers cannot tell "sub"
        /// from "extendsub" or "subgift" from "resubgift".
        /// </summary>
        public enum SubscriptionContext
        {
            /// <summary>
            /// Comes from both "sub" and "extendsub".
            /// </summary>
            Sub,
            Resub,
            /// <summary>
            /// Comes from both "subgift" and "resubgift".
            /// </summary>
            Subgift,
            Anonsubgift,
        }

        /// <summary>
        /// Raised with the text of every frame before any parsing, even one that later fails to
        /// parse.
        /// </summary>
        public delegate void RawMessageEventHandler(TwitchPubSub sender, string message);

        public delegate void ErrorThrownEventHandler(TwitchPubSub sender, Exception ex);

        /// <summary>
        /// Raised for a channel-points redemption. Message is empty when the viewer gave no input,
        /// and ImageUrl is empty when no image size was found.
        /// </summary>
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

        /// <summary>
        /// Raised only for cheers. For an anonymous cheer UserId is -1 and UserName is empty.
        /// </summary>
        public delegate void BitsReceivedEventHandler(
          TwitchPubSub sender,
          int BitCount,
          string Message,
          bool IsAnonymous,
          int UserId,
          string UserName);

        /// <summary>
        /// Ties the field to the ws property, and all writes go through that setter so event
        /// handlers are moved along with the socket.
        /// </summary>
        [AccessedThroughProperty(nameof(ws))]
        private WebSocket _ws;
        /// <summary>
        /// Maps each user id to the token sent with its LISTEN and UNLISTEN requests. It is locked
        /// on itself wherever it is changed or copied.
        /// </summary>
        private Dictionary<int, string> Channels;
        /// <summary>
        /// Time of the last PONG frame, or null after a reconnect until the new socket gets one.
        /// </summary>
        private DateTime? LastPong;
        private RawMessageEventHandler RawMessageEvent;

        /// <summary>
        /// Each event is kept in a private delegate field with explicit add and remove. It is
        /// raised by copying that field to a local first, so a handler removed between the null
        /// check and the call cannot leave a null to invoke.
        /// </summary>
        public event RawMessageEventHandler RawMessage
        {
            add
            {
                this.RawMessageEvent = (RawMessageEventHandler) Delegate.Combine(this.RawMessageEvent, value);
            }

            remove
            {
                this.RawMessageEvent = (RawMessageEventHandler) Delegate.Remove(this.RawMessageEvent, value);
            }
        }

        private ErrorThrownEventHandler ErrorThrownEvent;

        public event ErrorThrownEventHandler ErrorThrown
        {
            add
            {
                this.ErrorThrownEvent = (ErrorThrownEventHandler) Delegate.Combine(this.ErrorThrownEvent, value);
            }

            remove
            {
                this.ErrorThrownEvent = (ErrorThrownEventHandler) Delegate.Remove(this.ErrorThrownEvent, value);
            }
        }

        private RewardRedeemedEventHandler RewardRedeemedEvent;

        public event RewardRedeemedEventHandler RewardRedeemed
        {
            add
            {
                this.RewardRedeemedEvent = (RewardRedeemedEventHandler) Delegate.Combine(this.RewardRedeemedEvent, value);
            }

            remove
            {
                this.RewardRedeemedEvent = (RewardRedeemedEventHandler) Delegate.Remove(this.RewardRedeemedEvent, value);
            }
        }

        private BitsReceivedEventHandler BitsReceivedEvent;

        public event BitsReceivedEventHandler BitsReceived
        {
            add
            {
                this.BitsReceivedEvent = (BitsReceivedEventHandler) Delegate.Combine(this.BitsReceivedEvent, value);
            }

            remove
            {
                this.BitsReceivedEvent = (BitsReceivedEventHandler) Delegate.Remove(this.BitsReceivedEvent, value);
            }
        }

        private SubscriptionReceivedEventHandler SubscriptionReceivedEvent;

        public event SubscriptionReceivedEventHandler SubscriptionReceived
        {
            add
            {
                this.SubscriptionReceivedEvent = (SubscriptionReceivedEventHandler) Delegate.Combine(this.SubscriptionReceivedEvent, value);
            }

            remove
            {
                this.SubscriptionReceivedEvent = (SubscriptionReceivedEventHandler) Delegate.Remove(this.SubscriptionReceivedEvent, value);
            }
        }

        private GiftSubscriptionReceivedEventHandler GiftSubscriptionReceivedEvent;

        public event GiftSubscriptionReceivedEventHandler GiftSubscriptionReceived
        {
            add
            {
                this.GiftSubscriptionReceivedEvent = (GiftSubscriptionReceivedEventHandler) Delegate.Combine(this.GiftSubscriptionReceivedEvent, value);
            }

            remove
            {
                this.GiftSubscriptionReceivedEvent = (GiftSubscriptionReceivedEventHandler) Delegate.Remove(this.GiftSubscriptionReceivedEvent, value);
            }
        }

        /// <summary>
        /// The socket gets its handlers through the setter before Open is called, so its Opened
        /// event reaches ws_Opened. Listen calls made before the socket opens only store their
        /// channel, and ws_Opened sends them once it is open.
        /// </summary>
        public TwitchPubSub()
        {
            this.Channels = new Dictionary<int, string>();
            this.ws = new WebSocket(Globals.PubSubAddress);
            this.ws.Open();
        }

        private WebSocket ws
        {
            get
            {
                return this._ws;
            }

            // Synchronized locks the instance for each set, so two reconnect tasks cannot
            // interleave the detach and attach steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The delegates are built fresh on each set. Removal below still works because
                // delegates for the same method on the same target compare equal.
                EventHandler opened = new EventHandler(this.ws_Opened);
                EventHandler<MessageReceivedEventArgs> messageReceived = new EventHandler<MessageReceivedEventArgs>(this.ws_MessageReceived);
                EventHandler<ErrorEventArgs> error = new EventHandler<ErrorEventArgs>(this.ws_Error);
                EventHandler closed = new EventHandler(this.ws_Closed);
                // Detaching from the old socket first stops its late events, such as its Closed
                // event, from reaching this object once it is replaced.
                if (this._ws != null)
                {
                    this._ws.Opened -= opened;
                    this._ws.Error -= error;
                    this._ws.MessageReceived -= messageReceived;
                    this._ws.Closed -= closed;
                }

                this._ws = value;
                // Setting null leaves no socket attached, and the heartbeat loop, Listen and
                // Unlisten all treat that as not open.
                if (this._ws != null)
                {
                    this._ws.Opened += opened;
                    this._ws.Error += error;
                    this._ws.MessageReceived += messageReceived;
                    this._ws.Closed += closed;
                }
            }
        }

        /// <summary>
        /// Runs on its own task for each opened socket and blocks that thread in Thread.Sleep
        /// between beats.
        /// </summary>
        private void HeartbeatLoop(WebSocket socket)
        {
            // The loop ends as soon as its socket is replaced or closed. Each Opened event starts
            // a fresh loop for the socket that opened, so only one runs per live socket.
            while (Globals.CheckInstance() && this.ws == socket && socket.State == WebSocketState.Open)
            {
                // Example: a pong arrives at 0 s, then PINGs at 60 s and 120 s go unanswered. At
                // 120 s the gap is exactly 120000 ms, which is not more than the limit, so another
                // PING goes out. At 180 s the gap is over the limit and a reconnect starts. While
                // LastPong is null the loop only pings.
                DateTime? lastPong = this.LastPong;
                if (lastPong.HasValue && (DateTime.Now - lastPong.GetValueOrDefault()).TotalMilliseconds > 120000.0)
                {
                    // The reconnect runs on its own task because it replaces ws, and this loop
                    // ends on its next check once its socket is no longer the current one.
                    var task = new Task(() =>
                    {
                        this.reconnect();
                    });
                    // OnlyOnFaulted passes only exceptions from reconnect to
                    // Globals.HandleTaskError, and a normal finish runs no continuation.
                    task.ContinueWith(Globals.HandleTaskError,
                        TaskContinuationOptions.OnlyOnFaulted);
                    task.Start();
                }
                else
                    socket.Send("{\"type\": \"PING\"}");
                // One beat a minute keeps a PING inside each two-minute window that the check
                // above allows.
                Thread.Sleep(60000);
            }
        }

        private void ws_Opened(object sender, EventArgs e)
        {
            // The sender is passed in so the loop tracks the socket that opened, not whatever ws
            // holds later.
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
                // Each channel gets one request with its three topics and its own token, since the
                // tokens can differ per channel.
                JObject request = new JObject();
                request["type"] = "LISTEN";
                JObject data = new JObject();
                JArray topics = new JArray();
                topics.Add("channel-points-channel-v1." + channel.Key.ToString());
                topics.Add("channel-bits-events-v2." + channel.Key.ToString());
                topics.Add("channel-subscribe-events-v1." + channel.Key.ToString());
                data["topics"] = topics;
                data["auth_token"] = channel.Value;
                request["data"] = data;
                this.ws.Send(request.ToString());
            }
        }

        /// <summary>
        /// Stores the channel first and sends LISTEN only when the socket is open. A user id
        /// already present is ignored and keeps its first token, and once 50 channels are stored,
        /// further calls do nothing.
        /// </summary>
        public void Listen(int UserId, string OAuth)
        {
            if (this.Channels.ContainsKey(UserId) || this.Channels.Count >= 50)
                return;
            lock (this.Channels)
                this.Channels[UserId] = OAuth;
            // Returning here loses nothing, because the channel is stored and the next Opened
            // event subscribes it.
            if (this.ws == null || this.ws.State != WebSocketState.Open)
                return;
            JObject request = new JObject();
            request["type"] = "LISTEN";
            JObject data = new JObject();
            JArray topics = new JArray();
            topics.Add("channel-points-channel-v1." + UserId.ToString());
            topics.Add("channel-bits-events-v2." + UserId.ToString());
            topics.Add("channel-subscribe-events-v1." + UserId.ToString());
            data["topics"] = topics;
            data["auth_token"] = OAuth;
            request["data"] = data;
            this.ws.Send(request.ToString());
        }

        /// <summary>
        /// Sends UNLISTEN with the stored token while the socket is open, then forgets the channel
        /// either way. An id that was never listened is ignored.
        /// </summary>
        public void Unlisten(int UserId)
        {
            if (!this.Channels.ContainsKey(UserId))
                return;
            if (this.ws != null && this.ws.State == WebSocketState.Open)
            {
                JObject request = new JObject();
                request["type"] = "UNLISTEN";
                JObject data = new JObject();
                JArray topics = new JArray();
                topics.Add("channel-points-channel-v1." + UserId.ToString());
                topics.Add("channel-bits-events-v2." + UserId.ToString());
                topics.Add("channel-subscribe-events-v1." + UserId.ToString());
                data["topics"] = topics;
                // The token is read from Channels before the removal below, which is why the send
                // comes first.
                data["auth_token"] = this.Channels[UserId];
                request["data"] = data;
                this.ws.Send(request.ToString());
            }
            lock (this.Channels)
                this.Channels.Remove(UserId);
        }

        /// <summary>
        /// Forwards socket errors from the library to ErrorThrown. With no subscriber they are
        /// dropped here.
        /// </summary>
        private void ws_Error(object sender, ErrorEventArgs e)
        {
            ErrorThrownEventHandler errorThrownEvent = this.ErrorThrownEvent;
            if (errorThrownEvent == null)
                return;
            errorThrownEvent(this, e.Exception);
        }

        /// <summary>
        /// Runs for every frame. Any exception inside the try, such as a missing key or a failed
        /// cast, goes to Globals.HandleError with this handler's name instead of back into the
        /// socket.
        /// </summary>
        private void ws_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            RawMessageEventHandler rawMessageEvent = this.RawMessageEvent;
            if (rawMessageEvent != null)
                rawMessageEvent(this, e.Message);
            try
            {
                JObject frame = JObject.Parse(e.Message);
                string type = frame["type"].ToString();
                if (type == "PONG")
                {
                    // Only this refreshes the heartbeat's timestamp, and nothing else in a PONG is
                    // used.
                    this.LastPong = DateTime.Now;
                }
                else if (type == "RECONNECT")
                {
                    // Runs on a separate task because reconnect replaces and closes the socket
                    // whose handler is running, and then sleeps for three seconds.
                    var task = new Task(() =>
                    {
                        this.reconnect();
                    });
                    task.ContinueWith(Globals.HandleTaskError,
                        TaskContinuationOptions.OnlyOnFaulted);
                    task.Start();
                }
                else if (type == "RESPONSE")
                {
                    // A RESPONSE answers a LISTEN or UNLISTEN. An absent or blank error means
                    // success and raises nothing.
                    if (!frame.ContainsKey("error") || string.IsNullOrWhiteSpace(frame["error"].ToString()))
                        return;
                    ErrorThrownEventHandler errorThrownEvent = this.ErrorThrownEvent;
                    if (errorThrownEvent == null)
                        return;
                    errorThrownEvent(this, new Exception(frame["error"].ToString()));
                }
                else if (type == "MESSAGE")
                {
                    JObject data = (JObject)frame["data"];
                    // The topic name ends with the channel id after a dot, so
                    // "channel-bits-events-v2.12345" splits down to "channel-bits-events-v2" for
                    // the checks below.
                    string topic = data["topic"].ToString().Split('.')[0];

                    if (topic == "channel-points-channel-v1")
                    {
                        // The message field holds JSON as a string, so it is parsed a second time.
                        JObject message = JObject.Parse(data["message"].ToString());
                        if (message["type"].ToString() == "reward-redeemed")
                        {
                            JObject messageData = (JObject) message["data"];
                            JObject redemption = (JObject) messageData["redemption"];
                            JObject user = (JObject) redemption["user"];
                            JObject reward = (JObject) redemption["reward"];
                            long channelId;

                            // A channel_id that is not a number throws, the catch below reports
                            // it, and no event is raised.
                            if (!long.TryParse(reward["channel_id"].ToString().Trim(), out channelId))
                                throw new Exception("Error converting channel_id");

                            // The lookup takes the largest size present from the reward's own
                            // image, url_4x before url_2x before url_1x. default_image is tried
                            // the same way only when that left the URL blank, and if neither
                            // yields one the URL stays empty.
                            string ImageUrl = "";
                            if (reward.ContainsKey("image") && reward["image"].Type == JTokenType.Object)
                            {
                                JObject image = (JObject) reward["image"];
                                if (image.ContainsKey("url_4x"))
                                    ImageUrl = image["url_4x"].ToString();
                                else if (image.ContainsKey("url_2x"))
                                    ImageUrl = image["url_2x"].ToString();
                                else if (image.ContainsKey("url_1x"))
                                    ImageUrl = image["url_1x"].ToString();
                            }

                            if (string.IsNullOrWhiteSpace(ImageUrl) && reward.ContainsKey("default_image") && reward["default_image"].Type == JTokenType.Object)
                            {
                                JObject defaultImage = (JObject) reward["default_image"];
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
                            // A redemption without user_input passes an empty string as the
                            // message.
                            rewardRedeemedEvent(this, channelId, (string) reward["id"], (string) reward["title"], (int) reward["cost"], (int) user["id"], (string) user["login"], (string) user["display_name"], (string) (redemption.ContainsKey("user_input") ? redemption["user_input"] : (JToken) ""), ImageUrl);
                        }
                        else
                            MessageBox.Show("Unknown response from PubSub. Send the following to Robin:" + Constants.vbCrLf + e.Message, "Unknown output", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (topic == "channel-bits-events-v2")
                    {
                        JObject message = JObject.Parse(data["message"].ToString());
                        // Only frames whose context is "cheer", in any letter case, raise
                        // BitsReceived. Other contexts end here without a dialog.
                        if (!message.ContainsKey("context") || !message["context"].ToString().Equals("cheer", StringComparison.OrdinalIgnoreCase))
                            return;
                        // is_anonymous decides whether user_id and user_name are read at all, so
                        // an anonymous frame may omit them.
                        bool isAnonymous = (bool) message["is_anonymous"];
                        BitsReceivedEventHandler bitsReceivedEvent = this.BitsReceivedEvent;
                        if (bitsReceivedEvent == null)
                            return;
                        bitsReceivedEvent(this, (int) message["bits_used"], message.ContainsKey("chat_message") ? message["chat_message"].ToString() : "", isAnonymous, isAnonymous ? -1 : (int) message["user_id"], isAnonymous ? "" : (string) message["user_name"]);
                    }
                    else if (topic == "channel-subscribe-events-v1")
                    {
                        JObject message = JObject.Parse(data["message"].ToString());
                        TwitchPubSub.SubscriptionContext Context;
                        // An unknown context shows the raw frame in a dialog and raises nothing.
                        switch (message["context"].ToString())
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
                        // sub_plan "2000" gives tier 2 and "3000" gives tier 3. Any other value,
                        // such as "1000", leaves tier 1.
                        short Tier = 1;
                        switch (message["sub_plan"].ToString())
                        {
                            case "2000":
                                Tier = 2;
                                break;
                            case "3000":
                                Tier = 3;
                                break;
                        }
                        string subMessage = "";
                        if (message.ContainsKey("sub_message"))
                            subMessage = message["sub_message"]["message"].ToString();
                        // Sub and Resub go to SubscriptionReceived, and both gift contexts go to
                        // GiftSubscriptionReceived.
                        if (Context == TwitchPubSub.SubscriptionContext.Sub || Context == TwitchPubSub.SubscriptionContext.Resub)
                        {
                            SubscriptionReceivedEventHandler subscriptionReceivedEvent = this.SubscriptionReceivedEvent;
                            if (subscriptionReceivedEvent == null)
                                return;
                            subscriptionReceivedEvent(this, Context, (int) message["user_id"], (string) message["user_name"], (string) message["display_name"], Tier, message.ContainsKey("cumulative-months") ? (int) message["cumulative-months"] : -1, message.ContainsKey("streak-months") ? (int) message["streak-months"] : -1, subMessage);
                        }
                        else
                        {
                            GiftSubscriptionReceivedEventHandler subscriptionReceivedEvent = this.GiftSubscriptionReceivedEvent;
                            if (subscriptionReceivedEvent == null)
                                return;
                            // For a gift the sender fields fall back to -1 and empty strings. The
                            // recipient fields are required, and if one is absent the handler ends
                            // in the catch.
                            subscriptionReceivedEvent(this, Context, message.ContainsKey("user_id") ? (int) message["user_id"] : -1, message.ContainsKey("user_name") ? (string) message["user_name"] : "", message.ContainsKey("display_name") ? (string) message["display_name"] : "", (int) message["recipient_id"], (string) message["recipient_user_name"], (string) message["recipient_display_name"], Tier, message.ContainsKey("months") ? (int) message["months"] : -1);
                        }
                    }
                    else
                        MessageBox.Show("Unknown response from PubSub. Send the following to Robin:" + Constants.vbCrLf + e.Message, "Unknown output", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // Any frame type other than the four above is shown in a modal dialog, and
                    // MessageBox.Show blocks this handler until the dialog is closed.
                    MessageBox.Show("Unknown response from PubSub. Send the following to Robin:" + Constants.vbCrLf + e.Message, "Unknown output", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                Globals.HandleError(ex, nameof(ws_MessageReceived));
            }
        }

        private void ws_Closed(object sender, EventArgs e)
        {
            // The server or the network closed the socket. The handlers are detached through the
            // setter after the dispose, the heartbeat loop then sees its socket gone and ends, and
            // a new socket is opened as on a RECONNECT.
            this.ws.Dispose();
            this.ws = null;
            // Runs on a task because reconnect sleeps three seconds before it opens the new
            // socket.
            var task = new Task(() =>
            {
                this.reconnect();
            });
            task.ContinueWith(Globals.HandleTaskError,
                TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        /// <summary>
        /// Shared by the heartbeat, RECONNECT frames and ws_Closed. It clears the socket, waits
        /// 3000 ms, and opens a new one unless Globals.CheckInstance returns false, in which case
        /// ws stays null.
        /// </summary>
        private void reconnect()
        {
            // Clearing LastPong keeps the new socket's heartbeat from reading the old socket's
            // stale time and reconnecting again on its first beat.
            this.LastPong = null;
            // The socket is detached through the setter before it is closed, so the Closed event
            // that Close raises no longer reaches ws_Closed. It is already gone when ws_Closed
            // started this reconnect.
            WebSocket ws = this.ws;
            this.ws = null;
            if (ws != null)
            {
                ws.Close();
                ws.Dispose();
            }
            // The pause spaces out reconnects, so repeated triggers open at most one socket every
            // three seconds per task.
            Thread.Sleep(3000);
            if (!Globals.CheckInstance())
                return;
            this.ws = new WebSocket(Globals.PubSubAddress);
            // Opening raises Opened, which subscribes all stored channels again and starts the
            // next heartbeat.
            this.ws.Open();
        }
    }
}
