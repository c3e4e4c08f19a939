// Stand-in for Unity's scene files (Splash, TitleScene, ArcadeScene), which are not written: each builder
// creates the objects and components that the scripts look up, sets their inspector fields and wires what
// the editor wires (tweens' onFinished, buttons' onClick). Prefabs are inactive objects; art is blank.
using System;
using UnityEngine;

public static class Scenes
{
	// the characters' animator controller: state, "State" value, length, next state, animation event
	private static readonly AnimatorState[] CHARACTER_CONTROLLER = {
		new AnimatorState("Base.Idle", 1),
		new AnimatorState("Base.Shoot", 2, 0.4f, "Base.Idle", "Fire", 0.1f),
		new AnimatorState("Base.Hit", 3),
		new AnimatorState("Base.Die", 4, 1f, "Base.Dead", "GroundImpact", 0.6f),
		new AnimatorState("Base.Dead", 5),
		new AnimatorState("Base.Recover", 6, 1f, "Base.Idle"),
		new AnimatorState("Base.Block", 8),
		new AnimatorState("Base.Deflect", 10, 0.3f, "Base.Block")
	};

	public static void Build(string scene)
	{
		if (scene == "Splash")
		{
			new GameObject("LeanplumVariableManager").AddComponent<LeanplumVariableManager>();
			new GameObject("Splash").AddComponent<Splash>();
		}
		else if (scene == "TitleScene")
		{
			GameObject gui = new GameObject("GUI");
			GUITitle title = gui.AddComponent<GUITitle>();
			label(gui, "Title", "TITLE");
			button(gui, "StartButton", "START", title.OnPressedStart);
		}
		else if (scene == "ArcadeScene")
		{
			arcade();
		}
	}

	private static void arcade()
	{
		GameObject managers = new GameObject("GameManager");
		GameManager game = managers.AddComponent<GameManager>();
		game.GAME_MODE = GameManager.Mode.ARCADE;
		game.STAGE_TEXTURES = new[] { new Texture { name = "Noon" }, new Texture { name = "Dusk" }, new Texture { name = "Night" } };
		managers.AddComponent<PlayerMananger>();
		managers.AddComponent<WallManager>();
		managers.AddComponent<AudioManager>();
		managers.AddComponent<AttachedParticleManager>();
		managers.AddComponent<PhotonManager>();
		RoundManager round = managers.AddComponent<RoundManager>();
		new GameObject("Main Camera").AddComponent<ViewManager>();
		child(new GameObject("Terrain"), "Backdrop").AddComponent<Renderer>();

		GameObject gui = new GameObject("GUI");
		gui.AddComponent<GUIGame>();

		GameObject o = child(gui, "ReadyWarning");
		tween(label(o).gameObject, 1f, o.AddComponent<GUIReadyWarning>().OnShown);
		o = child(gui, "ChallengerWarning");
		tween(label(o).gameObject, 1f, o.AddComponent<GUIChallengerWarning>().OnShown);
		o = child(gui, "PleaseWait");
		o.AddComponent<GUIPleaseWait>();
		tween(label(o, "Label", "PLEASE_WAIT").gameObject, 1f, null);
		o = child(gui, "NetworkMatchCancel");
		tween(label(o).gameObject, 1.5f, o.AddComponent<GUINetworkMatchCancel>().OnShown);
		o = child(gui, "KillMilestone");
		tween(label(o).gameObject, 1.5f, o.AddComponent<GUIKillMilestone>().OnShown);
		foreach (string side in new[] { "Opponent", "Player" })
		{
			o = child(gui, "ReactionTime" + side);
			tween(label(o).gameObject, 1.5f, o.AddComponent<GUIReactionTime>().OnShown);
			o = child(gui, "NetworkPlayerInfo" + side);
			GUINetworkPlayerInfo info = o.AddComponent<GUINetworkPlayerInfo>();
			info.IS_TRIGGER = side == "Opponent";
			GameObject background = child(o, "Background");
			tween(background, 2f, info.OnShown);
			label(background, "Name");
			label(background, "RatingNum");
			label(background, "Title");
		}
		o = child(gui, "Health");
		o.AddComponent<GUIHealth>();
		label(o);
		o = child(gui, "KillCounter");
		o.AddComponent<GUIKillCounter>();
		tween(label(o).gameObject, 0.2f, null);
		o = child(gui, "Rating");
		o.AddComponent<GUIRating>();
		label(o);
		gameOver(gui, game);

		o = child(gui, "ScreenFader");
		tween(o, 1f, null);
		o.AddComponent<GUIScreenFader>().FADE_MS = 500;

		o = child(gui, "OpponentName");
		GUIOpponentName opponentName = o.AddComponent<GUIOpponentName>();
		GameObject sprite = child(o, "Sprite");
		tween(sprite, 0.5f, opponentName.OnShown);
		tween(sprite, 0.5f, opponentName.OnHidden).tweenGroup = 1;
		label(sprite);
		round.OPPONENT_NAME = opponentName;

		round.PLAYER_PREFAB = character<PlayerCharacter>("Player", -5);
		round.CPU_PREFAB = character<BasicCPUCharacter>("CPU", 5);
		round.SHIELD_CPU_PREFAB = character<ShieldCPUCharacter>("ShieldCPU", 5);
		round.NETWORKED_PREFAB = character<NetworkedCharacter>("Challenger", 5);
		round.HEALTH_PACK_PREFAB = prefab("HealthPack");
		round.HEALTH_PACK_PREFAB.AddComponent<HealthPack>();
		round.HEALTH_PACK_PROBABILITY = 0.25f;
		GameObject relay = prefab("RPCRelayManager");
		relay.AddComponent<PhotonView>();
		relay.AddComponent<RPCRelayManager>();
	}

	private static void gameOver(GameObject gui, GameManager game)
	{
		GameObject o = child(gui, "GameOver");
		GUIGameOver screen = o.AddComponent<GUIGameOver>();
		tween(o, 1f, screen.OnShown);
		GameObject result = child(o, "Result");
		label(result, "GameOverLabel");
		label(child(result, "TotalKillsLabel"), "Num");
		label(child(result, "NetworkedKillsLabel"), "Num");
		label(child(result, "BestKillsLabel"), "Num");
		button(o, "RetryButton", "RETRY", screen.OnPressedRetry).gameObject.AddComponent<GUIRetryButton>();

		GameObject links = child(o, "ExternalLinks");
		GUIGameExternalLinks handlers = links.AddComponent<GUIGameExternalLinks>();
		button(links, "KillsLeaderboard", "KILLS_LEADERBOARD", handlers.OnPressedKillsLeaderboard);
		button(links, "RatingLeaderboard", "RATING_LEADERBOARD", handlers.OnPressedRatingLeaderboard);
		button(links, "Review", "REVIEW", handlers.OnPressedReview);
		button(links, "LinePost", "LINE_POST", handlers.OnPressedLinePost);
		button(links, "TwitterPost", "TWITTER_POST", handlers.OnPressedTwitterPost);
		button(links, "Title", "BACK_TO_TITLE", game.BackToTitle);
	}

	/* === HELPERS === */
	private static GameObject child(GameObject parent, string name)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent.transform;
		return o;
	}

	private static GameObject prefab(string name)
	{
		GameObject o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	private static UILabel label(GameObject parent, string name = "Label", string textKey = null)
	{
		UILabel label = child(parent, name).AddComponent<UILabel>();
		if (textKey != null) label.gameObject.AddComponent<GUIFixedLabel>().TEXT_KEY = textKey;
		return label;
	}

	private static UITweener tween(GameObject o, float duration, Action onFinished)
	{
		UITweener tweener = o.AddComponent<UITweener>();
		tweener.duration = duration;
		tweener.enabled = false;
		if (onFinished != null) EventDelegate.Add(tweener.onFinished, onFinished);
		return tweener;
	}

	private static UIButton button(GameObject parent, string name, string textKey, Action onClick)
	{
		GameObject o = child(parent, name);
		UIButton button = o.AddComponent<UIButton>();
		EventDelegate.Add(button.onClick, onClick);
		child(o, "Icon").AddComponent<UISprite>();
		label(o, "Label", textKey);
		return button;
	}

	private static GameObject character<T>(string name, float z) where T : Character, new()
	{
		GameObject o = prefab(name);
		o.transform.position = new Vector3(0, 0, z);
		o.AddComponent<T>();
		// In Unity an Animator takes a RuntimeAnimatorController asset through
		// runtimeAnimatorController; this stub's Animator instead takes the state table above in a
		// controller field.
		o.AddComponent<Animator>().controller = CHARACTER_CONTROLLER;
		child(o, "FirePoint");
		child(o, "HitPoint");
		child(o, "DirtPoint");
		child(o, "Shadow").AddComponent<CharacterShadow>();
		return o;
	}
}
