/*
 * Opens a LINE or Twitter share page with the text percent-encoded into the query, so a space
 * becomes %20 and the # of a hashtag becomes %23 instead of starting a URL fragment.
 */
using UnityEngine;
using System;

public class SocialShareManager
{
	/* === CONSTANTS === */
	private const string LINE_URL = "http://line.me/R/msg/text/?";
	private const string TWITTER_URL = "https://twitter.com/intent/tweet?text=";
	
	/* === SINGLETON REQUIREMENTS === */
	private static readonly SocialShareManager instance = new SocialShareManager();
	
	public static SocialShareManager Instance { get { return instance; } }
	
	/* === PUBLIC METHODS === */
	public void PostOnLine(string text)
	{
		Application.OpenURL(LINE_URL + Uri.EscapeDataString(text));
	}
	
	public void PostOnTwitter(string text)
	{
		Application.OpenURL(TWITTER_URL + Uri.EscapeDataString(text));
	}
}
