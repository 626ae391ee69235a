// Stand-in for the Unity engine's legacy networking: a game's server, in this process. One process holds one
// peer's view of the game; a view is not this peer's only where the host marks it so.
using System.Collections.Generic;
using System.Net;

namespace UnityEngine {

	public enum NetworkConnectionError { NoError, CreateSocketOrThreadFailure, ConnectionFailed }

	public struct NetworkViewID {
		internal int id;
	}

	public class NetworkView : Behaviour {
		public bool isMine = true;
		public NetworkViewID viewID;
	}

	public static class Network {
		internal static HashSet<int> servers = new HashSet<int>();
		internal static HashSet<int> buffered = new HashSet<int>();
		static int lastViewID;

		internal static void reset() { servers.Clear(); buffered.Clear(); }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort) {
			return InitializeServer(connections, listenPort, false);
		}
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) {
			if (servers.Add(listenPort)) return NetworkConnectionError.NoError;
			Debug.LogError("Failed to initialize network interface. Is the listen port " + listenPort + " already in use?");
			return NetworkConnectionError.CreateSocketOrThreadFailure;
		}

		/// Succeeds only where this process has a server on the port and the address names this machine.
		public static NetworkConnectionError Connect(string IP, int remotePort) {
			IPAddress address;
			bool local = IP == "localhost" || IPAddress.TryParse(IP, out address) && IPAddress.IsLoopback(address);
			if (local && servers.Contains(remotePort)) {
				PlayerLoop.broadcast("OnConnectedToServer");
				return NetworkConnectionError.NoError;
			}
			Debug.LogError("The connection request to " + IP + ":" + remotePort + " failed.");
			return NetworkConnectionError.ConnectionFailed;
		}

		/// The calling peer owns the copy; its instantiation stays buffered for peers that join later.
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) {
			Object copy = Object.Instantiate(prefab, position, rotation);
			GameObject root = copy as GameObject ?? ((Component)copy).gameObject;
			foreach (NetworkView view in root.GetComponentsInChildren<NetworkView>()) {
				view.isMine = true;
				view.viewID = new NetworkViewID { id = ++lastViewID };
				buffered.Add(lastViewID);
			}
			return copy;
		}

		public static void Destroy(GameObject gameObject) { gameObject.destroy(); }

		public static void RemoveRPCs(NetworkViewID viewID) { buffered.Remove(viewID.id); }
	}
}
