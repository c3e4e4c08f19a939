// Stand-in for Photon PUN (the game server and the other player, not rebuilt): one room in memory that we
// open as its master; the other player is driven from the console (join, ready, react, leave), and what we
// send to it is printed. Callbacks and RPCs reach the scene's behaviours by name, as PUN's do.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object> { }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public class PunRPC : Attribute { }

public enum PhotonTargets
{
	All,
	Others,
	MasterClient
}

public class PhotonPlayer
{
	public string name;
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

	public void SetCustomProperties(ExitGames.Client.Photon.Hashtable properties)
	{
		foreach (KeyValuePair<object, object> p in properties) customProperties[p.Key] = p.Value;
	}
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		// Only the first parameter reaches the local method, whereas PUN passes all; anything but
		// Others runs here at once, this side being master.
		if (target != PhotonTargets.Others) gameObject.SendMessage(methodName, parameters.FirstOrDefault());
		if (target != PhotonTargets.MasterClient) PhotonNetwork.log("-> " + PhotonNetwork.otherName + ": " + methodName + "(" + string.Join(", ", parameters) + ")");
	}
}

public static class PhotonNetwork
{
	public static readonly PhotonPlayer player = new PhotonPlayer();
	private static PhotonPlayer other;
	private static bool connected;
	private static bool inRoom;

	public static string playerName { get { return player.name; } set { player.name = value; } }
	public static bool isMasterClient { get { return inRoom; } }
	internal static string otherName { get { return other == null ? "nobody" : other.name; } }

	public static void ConnectUsingSettings(string version)
	{
		// Connects and joins the lobby within this call; PUN connects asynchronously, with
		// callbacks in later frames.
		connected = true;
		log("connected");
		broadcast("OnJoinedLobby");
	}

	public static void CreateRoom(string roomName)
	{
		inRoom = true;
		other = null;
		log("room opened by " + player.name + " (rating " + player.customProperties["Rating"] + "), waiting for a challenger");
		broadcast("OnJoinedRoom");
	}

	public static void LeaveRoom()
	{
		if (!inRoom) return;
		inRoom = false;
		other = null;
		log("left the room");
		broadcast("OnLeftRoom");
		if (connected) broadcast("OnJoinedLobby");
	}

	public static void Disconnect()
	{
		connected = false;
		LeaveRoom();
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		// Clones a scene object of that name, not a Resources prefab as in PUN; rotation and group
		// are ignored.
		GameObject clone = (GameObject)UnityEngine.Object.Instantiate(Engine.objects.Find(o => o.name == prefabName));
		clone.transform.position = position;
		return clone;
	}

	public static void Destroy(GameObject target)
	{
		UnityEngine.Object.Destroy(target);
	}

	/* === THE OTHER PLAYER, driven from the console === */
	public static void RemoteJoin(string name, int rating)
	{
		if (!inRoom || other != null)
		{
			log("no room is waiting for a challenger");
			return;
		}
		other = new PhotonPlayer { name = name };
		other.customProperties["Rating"] = rating;
		log(name + " joined");
		broadcast("OnPhotonPlayerConnected", other);
	}

	public static void RemoteLeave()
	{
		if (other == null) return;
		PhotonPlayer left = other;
		other = null;
		log(left.name + " left");
		broadcast("OnPhotonPlayerDisconnected", left);
	}

	public static void RemoteRPC(string methodName, object parameter = null)
	{
		if (other == null) return;
		log(other.name + " -> " + methodName + "(" + parameter + ")");
		broadcast(methodName, parameter);
	}

	internal static void log(string message)
	{
		Debug.Log("[PHOTON] " + message);
	}

	private static void broadcast(string methodName, object parameter = null)
	{
		foreach (GameObject o in Engine.objects.ToArray())
		{
			if (o && o.activeInHierarchy) o.SendMessage(methodName, parameter);
		}
	}
}
