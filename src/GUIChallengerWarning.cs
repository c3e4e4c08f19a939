/*
 * Shows the new-challenger banner and decides when to start the network match. Show hides the HUD
 * and plays the tween. OnShown plays a sound and shakes the camera; when the shake ends it
 * restores the HUD, sends the client-ready signal and sets shownWarning. From then on, Update
 * retries the ready signal each frame until it goes through and waits for SetReady(true) before
 * calling MoveOn. MoveOn and Cancel both clear the three flags, so the next challenger starts from
 * a clean state.
 */
using UnityEngine;

public class GUIChallengerWarning : MonoBehaviour {

	private UITweener tweener;
	private UILabel label;

	private bool shownWarning = false;
	private bool ready = false;
	private bool clientSent = false;

	public void Start()
	{
		tweener = transform.GetComponentInChildren<UITweener>();
		label = GetComponentInChildren<UILabel>();
		label.text = TextLoader.GetText("NEW_CHALLENGER");

		// Hidden only after the tweener and label are cached, because GetComponentInChildren would
		// not find them on an inactive object.
		gameObject.SetActive(false);
	}

	public void Update()
	{
		if(shownWarning)
		{
			if(!clientSent)
			{
				// SendClientReady returns false when it cannot send yet, so the call is retried on
				// each frame until it returns true.
				clientSent = GameManager.Instance.SendClientReady();
				// Stops here so MoveOn can never run before the ready signal has gone out.
				if(!clientSent) return;
			}

			if(ready)
			{
				MoveOn();
			}
		}
	}

	public void Show()
	{
		GUIGame.Instance.DisableHUD();

		gameObject.SetActive(true);
		tweener.PlayForward();
	}

	public void Cancel()
	{
		tweener.ResetToBeginning();
		// Unlike MoveOn, this also disables the tweener, so an animation that is still running
		// stops where it is.
		tweener.enabled = false;
		gameObject.SetActive(false);

		ready = false;
		shownWarning = false;
		clientSent = false;
	}

	public void MoveOn()
	{
		GUIGame.Instance.StopPleaseWait();

		tweener.ResetToBeginning();
		gameObject.SetActive(false);

		ready = false;
		shownWarning = false;
		clientSent = false;

		PhotonManager.Instance.StartNetworkMatch();
	}

	public void SetReady(bool ready)
	{
		this.ready = ready;
	}
	
	public void OnShown()
	{
		AudioManager.Instance.PlaySfx("NewChallenger");
		ViewManager.Instance.ShakeCamera(0.4f, 1000, () => {

			GUIGame.Instance.EnableHUD();

			// First attempt to send the signal; if it returns false, Update keeps retrying.
			clientSent = GameManager.Instance.SendClientReady();

			shownWarning = true;
			// If SetReady(true) arrived during the shake, the match starts at once; otherwise
			// Update or a later SetReady call takes over.
			if(ready) MoveOn();
			else if(GameManager.Instance.IsPreparingNetworkMatch())
			{
				GUIGame.Instance.ShowPleaseWait();
			}
		});
	}
}
