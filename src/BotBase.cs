/*
 * Runs one chat bot account over an IRC connection to the server named by Globals.IrcAddress, and
 * exposes what happens as events. Connect opens the socket, logs in with PASS and NICK, and starts
 * three threads: Read handles incoming lines, SendQueue drains queued chat lines at a paced rate,
 * and PingCheck watches for the server going silent. The threads share the socket, the message
 * queue and the volatile reading flag; clearing that flag is how Disconnect stops them before it
 * closes the socket. The owner must call Connect before JoinChannel, SendMessage or SendWhisper,
 * and Disconnect when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SelloutBits
{
	public partial class BotBase
	{
		/// <summary>
		/// Signatures for the events declared below; each one passes the bot that raised it as
		/// sender, so one handler can serve many bots.
		/// </summary>
		public delegate void RawMessageReceivedEventHandler(BotBase sender, string msg);
		public delegate void RawMessageSentEventHandler(BotBase sender, string msg);
		public delegate void SubscriptionReceivedEventHandler(BotBase sender, string channel, string recipient, int months, string planName, string message,
															  bool cumulativeMonths, short tier);
		public delegate void GiftSubscriptionReceivedEventHandler(BotBase sender, string channel, string gifter, string recipient, int months,
																string planName, string message, short tier);
		public delegate void MassGiftSubscriptionReceivedEventHandler(BotBase sender, string channel, string gifter, int count);
		public delegate void BitsMessageReceivedEventHandler(BotBase sender, BotBase.IrcMessage msg, long bits);
		public delegate void ChatMessageReceivedEventHandler(BotBase sender, BotBase.IrcMessage msg);
		public delegate void WhisperReceivedEventHandler(BotBase sender, BotBase.IrcMessage msg);
		public delegate void RecreateNeededEventHandler(BotBase sender);
		public delegate void BannedEventHandler(BotBase sender, string channel);

		/// <summary>
		/// A value type, so each assignment or lambda capture copies it; SendMessage builds one and
		/// hands that copy to ChatMessageReceived.
		/// </summary>
		[Serializable]
		public struct IrcMessage
		{
			/// <summary>
			/// Message tags by name; SendMessage fills it with only a badges entry for its local
			/// echo.
			/// </summary>
			private Dictionary<string, string> _Tags;
			private string _Message;
			private string _Target;
			private string _Sender;
			private string _DisplayName;
			private int _UserId;
			private string _Id;
			private DateTime _TimeStamp;
			private string _CustomRewardId;

			public Dictionary<string, string> Tags
			{
				get
				{
					return this._Tags;
				}
				set
				{
					this._Tags = value;
				}
			}

			public string Message
			{
				get
				{
					return this._Message;
				}
				set
				{
					this._Message = value;
				}
			}

			public string Target
			{
				get
				{
					return this._Target;
				}
				set
				{
					this._Target = value;
				}
			}

			public string Sender
			{
				get
				{
					return this._Sender;
				}
				set
				{
					this._Sender = value;
				}
			}

			public string DisplayName
			{
				get
				{
					return this._DisplayName;
				}
				set
				{
					this._DisplayName = value;
				}
			}
			public int UserId
			{
				get
				{
					return this._UserId;
				}
				set
				{
					this._UserId = value;
				}
			}

			public string Id
			{
				get
				{
					return this._Id;
				}
				set
				{
					this._Id = value;
				}
			}

			public DateTime TimeStamp
			{
				get
				{
					return this._TimeStamp;
				}
				set
				{
					this._TimeStamp = value;
				}
			}

			public string CustomRewardId
			{
				get
				{
					return this._CustomRewardId;
				}
				set
				{
					this._CustomRewardId = value;
				}
			}
		}
		public event RawMessageReceivedEventHandler RawMessageReceived;
		public event RawMessageSentEventHandler RawMessageSent;
		public event SubscriptionReceivedEventHandler SubscriptionReceived;
		public event GiftSubscriptionReceivedEventHandler GiftSubscriptionReceived;
		public event MassGiftSubscriptionReceivedEventHandler MassGiftSubscriptionReceived;
		public event BitsMessageReceivedEventHandler BitsMessageReceived;
		public event ChatMessageReceivedEventHandler ChatMessageReceived;
		public event WhisperReceivedEventHandler WhisperReceived;
		public event RecreateNeededEventHandler RecreateNeeded;
		public event BannedEventHandler Banned;

		private int _ID;
		public int ID
		{
			get { return _ID; }
		}

		private string _UserName;
		public string UserName
		{
			get { return _UserName; }
		}
		private string _DisplayName;
		public string DisplayName
		{
			get { return _DisplayName; }
		}

		private string _OAuth;
		public string OAuth
		{
			get { return _OAuth; }
		}

		private bool _Connected = false;
		public bool Connected
		{
			get { return _Connected; }
		}

		/// <summary>
		/// Also serves as the lock object for every queue access, since SendMessage and SendWhisper
		/// enqueue from caller threads while SendQueue dequeues on its own thread.
		/// </summary>
		private Queue<string> messageQueue = new Queue<string>();
		private List<string> channels = new List<string>();
		private TcpClient client = null;
		private NetworkStream stream = null;

		/// <summary>
		/// Volatile flag that keeps the send and ping loops running; Connect sets it before
		/// starting them and Disconnect clears it first so they end.
		/// </summary>
		private bool reading = true;
		private Thread readThread = null;
		private Thread sendThread = null;
		private Thread pingThread = null;

		/// <summary>
		/// Used both to measure the 500 byte limit in SendMessage and to encode what is written, so
		/// the two always agree.
		/// </summary>
		private Encoding encoding = Encoding.UTF8;

		private DateTime lastPing;

		/// <summary>
		/// Accepts the token with or without its prefix: "abc123" becomes "oauth:abc123", while
		/// "OAuth:abc123" is kept as given because the check ignores case.
		/// </summary>
		public BotBase(int ID, string UserName, string DisplayName, string OAuth)
		{
			this._ID = ID;
			if (!OAuth.StartsWith("oauth:", StringComparison.OrdinalIgnoreCase))
			{
				OAuth = "oauth:" + OAuth;
			}
			this._UserName = UserName;
			this._DisplayName = DisplayName;
			this._OAuth = OAuth;
		}

		/// <summary>
		/// Does nothing while a client exists, so a second call on a live bot is a no-op; call
		/// Disconnect first to start over.
		/// </summary>
		public void Connect()
		{
			if (client == null)
			{
				_Connected = false;
				lock (messageQueue)
					messageQueue.Clear();
				try
				{
					// Set before the threads start, since each loop ends at once if it reads
					// false, as it would after an earlier Disconnect.
					Volatile.Write(ref reading, true);

					client = new TcpClient();
					var irc = new Uri(Globals.IrcAddress);
					client.Connect(irc.Host, irc.Port);
					stream = client.GetStream();

					// PASS must reach the server before NICK for the login to use the token; both
					// go out directly rather than through the paced queue.
					SendRaw("PASS " + OAuth + Environment.NewLine +
							"NICK " + UserName + Environment.NewLine);

					readThread = new Thread(new ThreadStart(this.Read))
					{
						Name = "readThread"
					};
					readThread.Start();

					sendThread = new Thread(new ThreadStart(this.SendQueue))
					{
						Name = "sendThread"
					};
					sendThread.Start();

					pingThread = new Thread(new ThreadStart(this.PingCheck))
					{
						Name = "pingThread"
					};
					pingThread.Start();

					// Blocks until the read thread sets _Connected on the server's welcome (001).
					while (!Connected)
					{
						Thread.Sleep(10);
					}
				}
				catch (Exception ex)
				{
					// Tears down whatever was started, including any threads already running, so
					// client is null again and a later Connect can retry.
					Disconnect();
					Globals.HandleError(ex, "BotBase.Connect");
				}
			}
		}
		/// <summary>
		/// Does not reconnect by itself; it raises RecreateNeeded so the owner can replace this
		/// bot. The handler is copied to a local so an unsubscribe between the null check and the
		/// call cannot leave it null.
		/// </summary>
		public void Reconnect()
		{
			Globals.TryInvoke(() =>
			{
				RecreateNeededEventHandler handler = RecreateNeeded;
				if (handler != null)
				{
					handler(this);
				}
			});
		}

		/// <summary>
		/// Checked once per pass, so after Disconnect clears reading the loop ends within one 300
		/// ms sleep; Interrupt from WaitForThread cuts that sleep short.
		/// </summary>
		private void SendQueue()
		{
			while (stream != null && client != null && Volatile.Read(ref reading))
			{
				try
				{
					// Sends at most one queued line every 300 ms, so the queue paces outgoing
					// chat. The line is taken under the lock, since SendMessage and SendWhisper
					// add to the queue from other threads, and sent outside it.
					Thread.Sleep(300);
					string line = null;
					lock (messageQueue)
					{
						if (messageQueue.Count > 0 && stream != null && client != null && Volatile.Read(ref reading))
						{
							line = messageQueue.Dequeue();
						}
					}
					if (line != null)
					{
						SendRaw(line);
					}
				}
				catch (ThreadAbortException)
				{ }
				catch (ThreadInterruptedException)
				{ }
				catch (System.IO.IOException ioex)
				{
					// Only logged while the stream and client still exist; once Disconnect has
					// nulled them, a failed write is expected and is dropped.
					if (stream != null && client != null)
					{
						Globals.HandleError(ioex, "BotBase.sendQueue.IOException");
					}
				}
				catch (Exception ex)
				{
					Globals.HandleError(ex, "BotBase.sendQueue.Exception");
				}
			}
		}

		/// <summary>
		/// Counts one-second sleeps and every 60 of them checks how long ago the last server PING
		/// arrived. With lastPing 6.5 minutes old at a check, the loop breaks and Reconnect runs;
		/// since checks are a minute apart, silence can last up to about seven minutes before that.
		/// </summary>
		private void PingCheck()
		{
			try
			{
				long secs = 0;
				bool ping = false;
				while (stream != null && client != null && Globals.CheckInstance() && Volatile.Read(ref reading))
				{
					try
					{
						secs++;
						TimeSpan ts = TimeSpan.FromSeconds(secs);
						if (ts.TotalMinutes >= 1)
						{
							secs = 0;
							// The read thread sets lastPing at login and on every PING from
							// the server.
							ts = DateTime.Now - lastPing;
							if (ts.TotalMinutes >= 6)
							{
								ping = true;
								break;
							}
						}
						Thread.Sleep(1000);
					}
					catch (ThreadInterruptedException)
					{ }
				}
				// Reconnect is raised only after a timeout, not when the loop ends because reading
				// was cleared or Globals.CheckInstance returned false.
				if (ping) Reconnect();
			}
			catch (Exception ex)
			{
				Globals.HandleError(ex, "pingCheck");
			}
		}

		/// <summary>
		/// Undoes IRC message-tag escaping. Escaped backslashes are swapped for a placeholder first
		/// so their second character is not read as an escape: hi\sthere\\s becomes
		/// hi\sthere{placeholder}s, then hi there{placeholder}s, then hi there\s. A lone trailing
		/// backslash is dropped first.
		/// </summary>
		private string UnescapeTag(string value)
		{
			if (value.EndsWith("\\"))
			{
				value = value.Substring(0, value.Length - 1);
			}
			value = value.Replace("\\\\", "{*BACKSLASH1234*}");
			value = value.Replace("\\:", ";");
			value = value.Replace("\\s", " ");
			value = value.Replace("\\r", "\r");
			value = value.Replace("\\n", "\n");
			value = value.Replace("{*BACKSLASH1234*}", "\\");
			return value;
		}

		/// <summary>
		/// Turns CR and LF into spaces so user text cannot end the IRC line early and start a
		/// second command.
		/// </summary>
		private static string StripLineBreaks(string value)
		{
			if (value == null) return value;
			return value.Replace("\r", " ").Replace("\n", " ");
		}

		/// <summary>
		/// Names are normalized so "Foo" and "#foo" map to the same entry "#foo"; the list keeps
		/// each channel once and JOIN is sent only for a new one.
		/// </summary>
		public void JoinChannel(string channelName)
		{
			channelName = channelName.ToLower();
			if (!channelName.StartsWith("#")) channelName = "#" + channelName;

			if (!channels.Contains(channelName))
			{
				SendRaw("JOIN " + channelName + Environment.NewLine);
				channels.Add(channelName);
			}
		}

		public void LeaveChannel(string channelName)
		{
			channelName = channelName.ToLower();
			if (!channelName.StartsWith("#")) channelName = "#" + channelName;

			if (channels.Contains(channelName))
			{
				SendRaw("PART " + channelName + Environment.NewLine);
				channels.Remove(channelName);
			}
		}

		/// <summary>
		/// Iterates a copy because LeaveChannel removes entries from channels; any exception ends
		/// the loop quietly, leaving the rest joined.
		/// </summary>
		public void LeaveChannels()
		{
			try
			{
				foreach (string channel in channels.ToList())
				{
					LeaveChannel(channel);
				}
			}
			catch (Exception)
			{   }
		}

		public void SendMessage(string channelName, string message)
		{
			string target = channelName.ToLower();

			if (!target.StartsWith("#"))
				target = "#" + target;

			message = StripLineBreaks(message);

			// Trims one char at a time until the UTF-8 size fits: 501 ASCII chars lose one char
			// and end at 500 bytes, while multi-byte chars count for their full byte width.
			while (encoding.GetByteCount(message) > 500)
			{
				message = message.Substring(0, message.Length - 1);
			}

			// Text for a channel that was never joined is dropped without notice.
			if (channels.Contains(target))
			{
				lock (messageQueue)
					messageQueue.Enqueue("PRIVMSG " + target + " :" + message + Environment.NewLine);
				// Echoes the bot's own line to ChatMessageReceived, so handlers see it like
				// incoming chat; Target comes from the channelName argument with every # removed,
				// not from the lowercased target.
				var msg = new IrcMessage()
				{
					DisplayName = UserName,
					Sender = UserName,
					Message = message,
					Target = channelName.Replace("#", ""),
					Tags = new Dictionary<string, string>()
				};
				msg.Tags["badges"] = "moderator/1";
				Globals.TryInvoke(() => { if (ChatMessageReceived != null) ChatMessageReceived(this, msg); });
			}
		}

		/// <summary>
		/// Whispers go out as a /w command posted to the bot's own channel, through the same paced
		/// queue as chat.
		/// </summary>
		public void SendWhisper(string login, string message)
		{
			lock (messageQueue)
				messageQueue.Enqueue("PRIVMSG #" + UserName + " :/w " + StripLineBreaks(login) + " " + StripLineBreaks(message) + Environment.NewLine);
		}

		/// <summary>
		/// Polls up to 50 times at 100 ms, about 5 seconds, for the thread to stop; then interrupts
		/// it, waits 2 more seconds and aborts it if it still runs. The caller's reference is
		/// nulled in every case.
		/// </summary>
		private void WaitForThread(ref Thread t)
		{
			if (t != null)
			{

				int count = 0;
				bool timedOut = false;
				while (t != null && (t.ThreadState != ThreadState.Stopped && t.ThreadState != ThreadState.Aborted))
				{
					count++;
					if (count >= 50)
					{
						timedOut = true;
						break;
					}
					Thread.Sleep(100);
				}

				if (timedOut)
				{
					t.Interrupt();
					if (!t.Join(2000))
					{
						t.Abort();
					}
				}
				t = null;
			}
		}

		public void Disconnect()
		{
			try
			{
				// Runs while reading is still true and the socket is open, so each PART can still
				// be written.
				foreach (string channel in channels.ToList())
				{
					LeaveChannel(channel);
				}
			}
			catch (Exception) { }
			// A PART that fails leaves the rest of the list; with the connection gone, no channel
			// stays joined, so a later Connect and JoinChannel join each one again.
			channels.Clear();

			// Ping and send threads are stopped before the socket closes so neither writes to a
			// closed stream; the queue is cleared after SendQueue has stopped, so nothing is left
			// to send.
			Volatile.Write(ref reading, false);
			WaitForThread(ref pingThread);
			WaitForThread(ref sendThread);
			lock (messageQueue)
				messageQueue.Clear();

			if (stream != null)
			{
				stream.Close();
				stream.Dispose();
				stream = null;
			}
			if (client != null)
			{
				client.Close();
				client.Dispose();
				client = null;
			}

			// The read thread is waited for only after the socket is closed, and Connected drops
			// to false last, after every thread has been handled.
			WaitForThread(ref readThread);
			_Connected = false;
		}

		/// <summary>
		/// RawMessageSent is raised only when the bytes were actually written; with no stream the
		/// line is dropped with no event.
		/// </summary>
		public void SendRaw(string s)
		{
			if (stream != null)
			{
				var b = encoding.GetBytes(s);
				if (this.SendRaw(b))
				{
					Globals.TryInvoke(() =>
					{
						RawMessageSentEventHandler handler = RawMessageSent;
						if (handler != null)
						{
							handler(this, s);
						}
					});
				}
			}
		}

		/// <summary>
		/// Returns false without writing when the connection is gone; errors from Write or Flush
		/// reach the caller, which for queued lines is the SendQueue catch handlers.
		/// </summary>
		private bool SendRaw(byte[] b)
		{
			if (stream != null && client != null && stream.CanWrite)
			{
				stream.Write(b, 0, b.Length);
				stream.Flush();
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Removes each delegate in the listed events' invocation lists one at a time, so a
		/// discarded bot no longer calls its old subscribers.
		/// </summary>
		public void RemoveHandlers()
		{
			if (RecreateNeeded != null)
			{
				foreach (Delegate d in RecreateNeeded.GetInvocationList())
				{
					RecreateNeeded -= (RecreateNeededEventHandler)d;
				}
			}
			if (RawMessageReceived != null)
			{
				foreach (Delegate d in RawMessageReceived.GetInvocationList())
				{
					RawMessageReceived -= (RawMessageReceivedEventHandler)d;
				}
			}
			if (RawMessageSent != null)
			{
				foreach (Delegate d in RawMessageSent.GetInvocationList())
				{
					RawMessageSent -= (RawMessageSentEventHandler)d;
				}
			}
			if (SubscriptionReceived != null)
			{
				foreach (Delegate d in SubscriptionReceived.GetInvocationList())
				{
					SubscriptionReceived -= (SubscriptionReceivedEventHandler)d;
				}
			}
			if (GiftSubscriptionReceived != null)
			{
				foreach (Delegate d in GiftSubscriptionReceived.GetInvocationList())
				{
					GiftSubscriptionReceived -= (GiftSubscriptionReceivedEventHandler)d;
				}
			}
			if (MassGiftSubscriptionReceived != null)
			{
				foreach (Delegate d in MassGiftSubscriptionReceived.GetInvocationList())
				{
					MassGiftSubscriptionReceived -= (MassGiftSubscriptionReceivedEventHandler)d;
				}
			}
			if (BitsMessageReceived != null)
			{
				foreach (Delegate d in BitsMessageReceived.GetInvocationList())
				{
					BitsMessageReceived -= (BitsMessageReceivedEventHandler)d;
				}
			}
			if (ChatMessageReceived != null)
			{
				foreach (Delegate d in ChatMessageReceived.GetInvocationList())
				{
					ChatMessageReceived -= (ChatMessageReceivedEventHandler)d;
				}
			}
			if (WhisperReceived != null)
			{
				foreach (Delegate d in WhisperReceived.GetInvocationList())
				{
					WhisperReceived -= (WhisperReceivedEventHandler)d;
				}
			}
		}
		/// <summary>
		/// Gives the account's login name, so a bot shows by name wherever it is turned into text.
		/// </summary>
		public override string ToString()
		{
			return this.UserName;
		}
	}
}
