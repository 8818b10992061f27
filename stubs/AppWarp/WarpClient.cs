// Stand-in for the AppWarp cloud room server and its client (not rebuilt). Connect reads the
// room's messages, one JSON object a line, from the file named by APPWARP_MESSAGES; Update hands
// the listener one line a second of game time, a blank line being a second with no message.
// No such file: the connection fails.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AppWarp
{
	public interface ConnectionRequestListener
	{
		void onConnectDone(bool success);
	}

	public interface NotificationListener
	{
		void onMessageReceived(string sender, string message);
	}

	public class WarpClient
	{
		readonly List<ConnectionRequestListener> connectionListeners = new List<ConnectionRequestListener>();
		readonly List<NotificationListener> notificationListeners = new List<NotificationListener>();
		Queue<string> messages;
		bool connecting;
		float nextMessage;

		public void AddConnectionRequestListener(ConnectionRequestListener listener)
		{
			connectionListeners.Add(listener);
		}

		public void AddNotificationListener(NotificationListener listener)
		{
			notificationListeners.Add(listener);
		}

		public void Connect(string userName)
		{
			string path = Environment.GetEnvironmentVariable("APPWARP_MESSAGES");
			messages = null;
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
				messages = new Queue<string>(File.ReadAllLines(path));
			connecting = true;
		}

		/// <summary>Delivers what is due to the listeners; called each frame.</summary>
		public void Update()
		{
			if (connecting)
			{
				connecting = false;
				nextMessage = Time.time + 1f;
				foreach (ConnectionRequestListener listener in connectionListeners.ToArray())
					listener.onConnectDone(messages != null);
				return;
			}
			if (messages == null || messages.Count == 0 || Time.time < nextMessage)
				return;
			nextMessage += 1f;
			string message = messages.Dequeue();
			if (message.Trim().Length > 0)
				foreach (NotificationListener listener in notificationListeners.ToArray())
					listener.onMessageReceived("server", message);
		}

		public void Disconnect()
		{
			messages = null;
			connecting = false;
		}
	}
}
