/*
 * Sets up this side's Photon presence and relays room events to GameManager. Init names the
 * player, publishes the saved rating and connects; joining the lobby creates an unnamed room, and
 * a joiner becomes currentOpponent, which StartNetworkMatch reads, so it needs a joined opponent.
 * GenerateRPCRelayManager spawns the networked relay that CancelNetworkMatch destroys before
 * leaving the room; OnLeftRoom and a departing player both report the room as not filled.
 */
using UnityEngine;
using ExitGames.Client.Photon;

// note: we are the arcade player and open the room; a challenger joins it
public class PhotonManager : MonoBehaviour
{
	/* === CONSTANTS === */
	private const string VERSION = "1.0";
	
	public class Opponent
	{
		public string Name;
		public int Rating;
	}
	
	/* === PRIVATE PROPERTIES === */
	private Opponent currentOpponent;
	private RPCRelayManager rpcRelay;
	
	/* === SINGLETON REQUIREMENTS === */
	private static PhotonManager instance;
	
	public static PhotonManager Instance { get { return instance; } }
	
	/* === PUBLIC ACCESSORS === */
	public Opponent CurrentOpponent { get { return currentOpponent; } }
	public RPCRelayManager RpcRelay { get { return rpcRelay; } }
	
	/* === MONOBEHAVIOUR METHODS === */
	public void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
	}
	
	/* === PUBLIC METHODS === */
	public void Init()
	{
		PhotonNetwork.playerName = ShootoutPersistence.Instance.Nickname;
		// The rating is stored as a player property so the other side can read it, just as
		// OnPhotonPlayerConnected reads the joiner's.
		PhotonNetwork.player.SetCustomProperties(new Hashtable { { "Rating", ShootoutPersistence.Instance.Rating } });
		PhotonNetwork.ConnectUsingSettings(VERSION);
	}
	
	public void GenerateRPCRelayManager()
	{
		rpcRelay = PhotonNetwork.Instantiate("RPCRelayManager", Vector3.zero, Quaternion.identity, 0).GetComponent<RPCRelayManager>();
	}
	
	public void StartNetworkMatch()
	{
		GameManager.Instance.SetInNetworkMatch(true);
		RoundManager.Instance.StartNetworkMatch(currentOpponent.Name);
		GameManager.Instance.NetworkMatchInfo();
	}
	
	public void CancelNetworkMatch()
	{
		if (rpcRelay)
		{
			PhotonNetwork.Destroy(rpcRelay.gameObject);
		}
		rpcRelay = null;
		
		GameManager.Instance.SetInNetworkMatch(false);
		PhotonNetwork.LeaveRoom();
	}
	
	public void Cleanup()
	{
		PhotonNetwork.Disconnect();
	}
	
	/* === PHOTON CALLBACKS === */
	public void OnJoinedLobby()
	{
		PhotonNetwork.CreateRoom(null);
	}
	
	public void OnPhotonPlayerConnected(PhotonPlayer player)
	{
		// Expects the joiner to carry an int Rating property; the unboxing cast throws if it is
		// missing or of another type.
		currentOpponent = new Opponent { Name = player.name, Rating = (int)player.customProperties["Rating"] };
		GameManager.Instance.NotifyRoomFilled(true);
	}
	
	public void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		GameManager.Instance.NotifyRoomFilled(false);
	}
	
	public void OnLeftRoom()
	{
		GameManager.Instance.NotifyRoomFilled(false);
	}
}
