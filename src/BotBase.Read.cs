using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace SelloutBits
{
	public partial class BotBase
	{
		/// <summary>
		/// Runs on readThread until Disconnect clears reading and closes the stream. Each line is
		/// split into tags, prefix, command, parameters and trailing text, and the events reach the
		/// form on its own thread through Globals.TryInvoke.
		/// </summary>
		private void Read()
		{
			try
			{
				var reader = new StreamReader(stream, encoding);
				string line;
				while (Volatile.Read(ref reading) && (line = reader.ReadLine()) != null)
				{
					if (line.Length > 0)
					{
						ReadLine(line);
					}
				}
			}
			catch (Exception ex)
			{
				// Disconnect clears reading before it closes the stream, so the error that the
				// closed socket causes in the blocking read stays quiet.
				if (Volatile.Read(ref reading))
				{
					Globals.HandleError(ex, "BotBase.Read");
				}
			}
		}

		private void ReadLine(string line)
		{
			var tags = new Dictionary<string, string>();
			string rest = line;
			if (rest.StartsWith("@"))
			{
				int end = rest.IndexOf(' ');
				foreach (string tag in rest.Substring(1, end - 1).Split(';'))
				{
					int eq = tag.IndexOf('=');
					if (eq < 0)
						tags[tag] = "";
					else
						tags[tag.Substring(0, eq)] = UnescapeTag(tag.Substring(eq + 1));
				}
				rest = rest.Substring(end + 1);
			}

			string prefix = "";
			if (rest.StartsWith(":"))
			{
				int end = rest.IndexOf(' ');
				prefix = rest.Substring(1, end - 1);
				rest = rest.Substring(end + 1);
			}

			string trailing = "";
			int colon = rest.IndexOf(" :");
			if (colon >= 0)
			{
				trailing = rest.Substring(colon + 2);
				rest = rest.Substring(0, colon);
			}
			string[] parameters = rest.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string command = parameters[0];
			string channel = parameters.Length > 1 ? parameters[1].TrimStart('#') : "";

			// Connect spins on the window's thread until _Connected is set, and TryInvoke waits on
			// that thread, so the login is noted before any line is handed on.
			if (command == "001")
			{
				lastPing = DateTime.Now;
				_Connected = true;
				SendRaw("CAP REQ :twitch.tv/tags twitch.tv/commands" + Environment.NewLine);
			}

			Globals.TryInvoke(() => { if (RawMessageReceived != null) RawMessageReceived(this, line); });

			switch (command)
			{
				case "PING":
					lastPing = DateTime.Now;
					SendRaw("PONG :" + trailing + Environment.NewLine);
					break;
				case "RECONNECT":
					Reconnect();
					break;
				case "PRIVMSG":
				case "WHISPER":
					var msg = ToIrcMessage(tags, prefix, channel, trailing);
					if (command == "WHISPER")
					{
						Globals.TryInvoke(() => { if (WhisperReceived != null) WhisperReceived(this, msg); });
					}
					else if (tags.ContainsKey("bits"))
					{
						long bits = long.Parse(tags["bits"]);
						Globals.TryInvoke(() => { if (BitsMessageReceived != null) BitsMessageReceived(this, msg, bits); });
					}
					else
					{
						Globals.TryInvoke(() => { if (ChatMessageReceived != null) ChatMessageReceived(this, msg); });
					}
					break;
				case "USERNOTICE":
					ReadUserNotice(tags, channel, trailing);
					break;
				case "NOTICE":
					ReadNotice(tags, channel, trailing);
					break;
			}
		}

		private static IrcMessage ToIrcMessage(Dictionary<string, string> tags, string prefix, string channel, string text)
		{
			string login = prefix.Split('!')[0];
			var msg = new IrcMessage()
			{
				Tags = tags,
				Message = text,
				Target = channel,
				Sender = login,
				DisplayName = Tag(tags, "display-name") == "" ? login : tags["display-name"],
				Id = Tag(tags, "id"),
				CustomRewardId = Tag(tags, "custom-reward-id")
			};
			int userId;
			if (int.TryParse(Tag(tags, "user-id"), out userId))
				msg.UserId = userId;
			long sent;
			if (long.TryParse(Tag(tags, "tmi-sent-ts"), out sent))
				msg.TimeStamp = DateTimeOffset.FromUnixTimeMilliseconds(sent).LocalDateTime;
			return msg;
		}

		private static string Tag(Dictionary<string, string> tags, string name)
		{
			return tags.ContainsKey(name) ? tags[name] : "";
		}

		private void ReadUserNotice(Dictionary<string, string> tags, string channel, string message)
		{
			string login = Tag(tags, "login");
			string plan = Tag(tags, "msg-param-sub-plan");
			string planName = Tag(tags, "msg-param-sub-plan-name");
			// Prime counts as tier 1, like any plan other than 2000 and 3000.
			short tier = (short)(plan == "3000" ? 3 : plan == "2000" ? 2 : 1);
			int months;
			int.TryParse(Tag(tags, "msg-param-months"), out months);
			switch (Tag(tags, "msg-id"))
			{
				case "sub":
				case "resub":
					bool cumulative = int.TryParse(Tag(tags, "msg-param-cumulative-months"), out int cumulativeMonths);
					if (cumulative)
						months = cumulativeMonths;
					Globals.TryInvoke(() => { if (SubscriptionReceived != null) SubscriptionReceived(this, channel, login, months, planName, message, cumulative, tier); });
					break;
				case "subgift":
					string recipient = Tag(tags, "msg-param-recipient-user-name");
					Globals.TryInvoke(() => { if (GiftSubscriptionReceived != null) GiftSubscriptionReceived(this, channel, login, recipient, months, planName, message, tier); });
					break;
				case "submysterygift":
					int.TryParse(Tag(tags, "msg-param-mass-gift-count"), out int count);
					Globals.TryInvoke(() => { if (MassGiftSubscriptionReceived != null) MassGiftSubscriptionReceived(this, channel, login, count); });
					break;
			}
		}

		/// <summary>
		/// The replies to ".mods" and ".vips", which FrmMain sends every 5 seconds, replace the
		/// form's Mods and VIPs lists.
		/// </summary>
		private void ReadNotice(Dictionary<string, string> tags, string channel, string text)
		{
			switch (Tag(tags, "msg-id"))
			{
				case "room_mods":
				case "no_mods":
					Globals.TryInvoke(() => ReplaceNames(Globals.INSTANCE.Mods, text));
					break;
				case "vips_success":
				case "no_vips":
					Globals.TryInvoke(() => ReplaceNames(Globals.INSTANCE.VIPs, text));
					break;
				case "msg_banned":
					Globals.TryInvoke(() => { if (Banned != null) Banned(this, channel); });
					break;
			}
		}

		/// <summary>
		/// "The VIPs of this channel are: a, b." gives a and b; a text without ": " gives none.
		/// </summary>
		private static void ReplaceNames(List<string> list, string text)
		{
			list.Clear();
			int start = text.IndexOf(": ");
			if (start >= 0)
			{
				list.AddRange(text.Substring(start + 2).TrimEnd('.').Split(',').Select(x => x.Trim()).Where(x => x.Length > 0));
			}
		}
	}
}
