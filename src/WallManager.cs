/*
 * Times the wall's openings. Update does nothing while GameManager reports the game not updatable;
 * otherwise it counts the wait down in game-time ms until the wall opens, then counts msElapsed
 * while it stays open. Every open or close passes through setOpen, which clears the wait, zeroes
 * msElapsed and tells each character in the round.
 */
using UnityEngine;
using System;

public class WallManager : MonoBehaviour
{
	/* === PRIVATE PROPERTIES === */
	private int openMsMin;
	private int openMsMax;
	private bool open;
	private bool waiting;
	private float waitMs;
	private float msElapsed;
	
	/* === SINGLETON REQUIREMENTS === */
	private static WallManager instance;
	
	public static WallManager Instance { get { return instance; } }
	
	/* === MONOBEHAVIOUR METHODS === */
	public void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
	}
	
	public void Update()
	{
		if (!GameManager.Instance.IsUpdatable())
		{
			return;
		}
		
		if (open)
		{
			msElapsed += SceneManager.DtMs;
		}
		else if (waiting)
		{
			waitMs -= SceneManager.DtMs;
			if (waitMs <= 0)
			{
				setOpen(true);
			}
		}
	}
	
	/* === PUBLIC METHODS === */
	public void InitLeanplumConstants(int openMsMin, int openMsMax)
	{
		this.openMsMin = openMsMin;
		this.openMsMax = openMsMax;
	}
	
	public void Init()
	{
		open = false;
		waiting = false;
	}
	
	// closes the wall if open, then opens it after a random wait
	public void Go()
	{
		if (open)
		{
			setOpen(false);
		}
		
		// The int overload excludes its max, so the +1 makes openMsMax reachable: 1000 and 3000
		// give 1000 to 3000 ms.
		waitMs = UnityEngine.Random.Range(openMsMin, openMsMax + 1);
		waiting = true;
	}
	
	public bool IsOpen()
	{
		return open;
	}
	
	public float MsElapsed()
	{
		return msElapsed;
	}
	
	public void DramaticClose(bool shakeCamera, Action onClosed)
	{
		setOpen(false);
		AudioManager.Instance.PlaySfx("WallClose");
		
		if (shakeCamera)
		{
			ViewManager.Instance.ShakeCamera(0.3f, 400, onClosed);
		}
		else if (onClosed != null)
		{
			onClosed();
		}
	}
	
	/* === PRIVATE METHODS === */
	private void setOpen(bool open)
	{
		this.open = open;
		waiting = false;
		msElapsed = 0;
		ConsoleLogger.Log(open ? "[WALL] open: DRAW!" : "[WALL] closed");
		
		// Loops over a copy, so characters may change the list while being notified.
		foreach (Character character in RoundManager.Instance.Characters.ToArray())
		{
			character.NotifyWallState(open);
		}
	}
}
