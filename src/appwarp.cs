using UnityEngine;
using AppWarp;

namespace AssemblyCSharp
{
	/// <summary>
	/// On a private table joins the room server as the stored "mobile" and hands each message to
	/// GameController.onRecivedMassage; a failed connection raises onErrorMsg.
	/// </summary>
	public class appwarp : MonoBehaviour, ConnectionRequestListener, NotificationListener {
		static WarpClient warpClient;

		void Start () {
			if (!PlayerPrefs.GetString("TableType").Equals("private")) {
				return;
			}
			warpClient = new WarpClient();
			warpClient.AddConnectionRequestListener(this);
			warpClient.AddNotificationListener(this);
			warpClient.Connect(PlayerPrefs.GetString("mobile"));
		}

		void Update () {
			if (warpClient != null) {
				warpClient.Update();
			}
		}

		public void onConnectDone(bool success) {
			if (!success) {
				GameController.showToast("Could not join the game room. Try again.");
				Disconnect();
				GameController.showErrorMsg();
			}
		}

		public void onMessageReceived(string sender, string message) {
			GameController.showRecivedMassage(sender, message);
		}

		public static void Disconnect() {
			if (warpClient != null) {
				warpClient.Disconnect();
				warpClient = null;
			}
		}
	}
}
