// Stand-in for Pixel Crushers' common library: MessageSystem, a message bus that delivers
// (message, parameter, values) to the IMessageHandlers registered for the message.
using System.Collections.Generic;

namespace PixelCrushers
{
	public static class MessageSystem
	{
		private class Registration
		{
			public IMessageHandler listener;
			public string message;
			public string parameter;

			public bool Matches(string message, string parameter)
			{
				// An empty registered parameter means any parameter.
				return this.message == message && (string.IsNullOrEmpty(this.parameter) || this.parameter == parameter);
			}
		}

		private static readonly List<Registration> registrations = new List<Registration>();

		static MessageSystem()
		{
			UnityEngine.StandInPlayer.Resetting += registrations.Clear;
		}

		public static void AddListener(IMessageHandler listener, string message, string parameter)
		{
			parameter = parameter ?? string.Empty;
			foreach (Registration r in registrations)
			{
				if (r.listener == listener && r.message == message && r.parameter == parameter) return;
			}
			registrations.Add(new Registration { listener = listener, message = message, parameter = parameter });
		}

		public static void RemoveListener(IMessageHandler listener)
		{
			registrations.RemoveAll(r => r.listener == listener);
		}

		public static void SendMessage(object sender, string message, string parameter, params object[] values)
		{
			MessageArgs args = new MessageArgs(sender, message, parameter, values ?? new object[0]);

			// Each listener gets the message once; a listener removed by an earlier one during delivery gets nothing.
			List<IMessageHandler> receivers = new List<IMessageHandler>();
			foreach (Registration r in registrations)
			{
				if (r.Matches(message, parameter) && !receivers.Contains(r.listener)) receivers.Add(r.listener);
			}
			foreach (IMessageHandler receiver in receivers)
			{
				if (registrations.Exists(r => r.listener == receiver && r.Matches(message, parameter)))
				{
					receiver.OnMessage(args);
				}
			}
		}

		/// <summary>Sends "Message:Parameter:Value1:Value2..." split at the colons; the values are strings.</summary>
		public static void SendCompositeMessage(object sender, string message)
		{
			string[] parts = (message ?? string.Empty).Split(':');
			string parameter = parts.Length > 1 ? parts[1] : string.Empty;
			object[] values = new object[System.Math.Max(0, parts.Length - 2)];
			for (int i = 0; i < values.Length; i++) values[i] = parts[i + 2];
			SendMessage(sender, parts[0], parameter, values);
		}
	}
}
