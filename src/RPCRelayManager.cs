using UnityEngine;

// note: the relay that both sides of a networked match send their RPCs through
public class RPCRelayManager : Photon.MonoBehaviour
{
	/* === PUBLIC METHODS === */
	// client -> master
	public void ClientReady()
	{
		photonView.RPC("ReceiveClientReady", PhotonTargets.MasterClient);
	}
	
	public void SendReactionMs(float reactionMs)
	{
		photonView.RPC("ReceiveReactionMs", PhotonTargets.Others, reactionMs);
	}
	
	/* === RPC METHODS === */
	[PunRPC]
	public void ReceiveClientReady()
	{
		photonView.RPC("ReceiveReady", PhotonTargets.All);
	}
	
	[PunRPC]
	public void ReceiveReady()
	{
		GUIGame.Instance.SetChallengerWarningReady(true);
	}
	
	[PunRPC]
	public void ReceiveReactionMs(float reactionMs)
	{
		RoundManager.Instance.OnOpponentReactionMs(reactionMs);
	}
}
