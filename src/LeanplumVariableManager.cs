/*
 * Defines the tunable game values as Leanplum variables, with default values built into the code.
 * It is a singleton that survives scene loads. Init has to run before any Value is read, because
 * the fields stay null until Init creates them. Init also starts Leanplum, and once Leanplum
 * reports that it has started, the splash screen moves on to the title scene.
 */
using UnityEngine;

public class LeanplumVariableManager : MonoBehaviour
{
	/// <summary>
	/// These names identify each variable in Leanplum, so renaming one creates a separate variable
	/// with no server value.
	/// </summary>
	public const string NAME_MAX_HEALTH = "maxHealth";
	public const string NAME_INITIAL_HEALTH = "initialHealth";
	public const string NAME_WALL_OPEN_MIN = "wallOpenMsMin";
	public const string NAME_WALL_OPEN_MAX = "wallOpenMsMax";
	public const string NAME_CPU_REACTION_TIMES = "cpuReactionTimes";
	public const string NAME_SHIELD_BLOCK_MIN = "shieldBlockMsMin";
	public const string NAME_SHIELD_BLOCK_MAX = "shieldBlockMsMax";
	public const string NAME_INTRODUCE_SHIELD_KILL_COUNT = "introduceShieldKillCount";
	public const string NAME_INTRODUCE_RESURRECT_KILL_COUNT = "introduceResurrectKillCount";
	public const string NAME_SHIELD_PROBABILITY = "shieldProbability";
	public const string NAME_RESURRECT_PROBABILITY = "resurrectProbability";
	public const string NAME_ELO_K = "eloK";
	public const string NAME_ELO_D = "eloD";
	public const string NAME_ELO_RATING_LEVELS = "eloRatingLevels";

	/// <summary>
	/// Thin wrapper that defines one Leanplum variable and exposes its current value.
	/// </summary>
	public class LeanplumVariable<T>
	{
		public T Value
		{
		    // Each read asks the SDK variable again, so it returns the server value once one has
		    // arrived and the default until then.
		    get { return variable.Value; }
		}
	    
		private LeanplumSDK.Var<T> variable;

		public LeanplumVariable(string name, T defaultValue)
		{
        	// Define registers the name together with its fallback, which is used whenever no
        	// server value is available.
        	variable = LeanplumSDK.Var<T>.Define<T>(name, defaultValue);
		}
	}

	public LeanplumVariable<int> MaxHealth;
	public LeanplumVariable<int> InitialHealth;
	public LeanplumVariable<int> WallOpenMin;
	public LeanplumVariable<int> WallOpenMax;
	public LeanplumVariable<float[]> CpuReactionTimes;
	public LeanplumVariable<float> ShieldBlockMin;
	public LeanplumVariable<float> ShieldBlockMax;
	public LeanplumVariable<int> IntroduceShieldKillCount;
	public LeanplumVariable<int> IntroduceResurrectKillCount;
	public LeanplumVariable<float> ShieldProbability;
	public LeanplumVariable<float> ResurrectProbability;
	public LeanplumVariable<int> EloK;
	public LeanplumVariable<int> EloD;
	public LeanplumVariable<int[]> EloRatingLevels;

	private static LeanplumVariableManager instance;

	public static LeanplumVariableManager Instance
	{
		get { return instance; }
	}

	public void Awake()
	{
		// Only the first instance becomes Instance, but every instance is kept across scene loads.
		if(!instance) instance = this;
	    DontDestroyOnLoad(gameObject);
	}

	public void Init()
	{
		// These defaults apply until Leanplum delivers values. The shield block values are floats,
		// but their defaults are whole numbers.
		MaxHealth = new LeanplumVariable<int>(NAME_MAX_HEALTH, 2);
		InitialHealth = new LeanplumVariable<int>(NAME_INITIAL_HEALTH, 1);
		WallOpenMin = new LeanplumVariable<int>(NAME_WALL_OPEN_MIN, 2500);
		WallOpenMax = new LeanplumVariable<int>(NAME_WALL_OPEN_MAX, 5000);
		ShieldBlockMin = new LeanplumVariable<float>(NAME_SHIELD_BLOCK_MIN, 500);
		ShieldBlockMax = new LeanplumVariable<float>(NAME_SHIELD_BLOCK_MAX, 800);
		IntroduceShieldKillCount = new LeanplumVariable<int>(NAME_INTRODUCE_SHIELD_KILL_COUNT, 3);
		IntroduceResurrectKillCount = new LeanplumVariable<int>(NAME_INTRODUCE_RESURRECT_KILL_COUNT, 7);
		ShieldProbability = new LeanplumVariable<float>(NAME_SHIELD_PROBABILITY, 0.4f);
		ResurrectProbability = new LeanplumVariable<float>(NAME_RESURRECT_PROBABILITY, 0.2f);
		EloK = new LeanplumVariable<int>(NAME_ELO_K, 32);
		EloD = new LeanplumVariable<int>(NAME_ELO_D, 200);
		// Array default for the rating levels; the values are read elsewhere.
		EloRatingLevels = new LeanplumVariable<int[]>(NAME_ELO_RATING_LEVELS, new int[] {
			0, 16, 48, 80, 112, 160, 208, 256, 304, 352, 416, 480, 544, 608, 688, 768, 864, 960, 1056, 1168
		});

		// Array default for the CPU reaction times; the values are read elsewhere.
		CpuReactionTimes = new LeanplumVariable<float[]>(NAME_CPU_REACTION_TIMES, new float[] {
			600, 800, 600, 800, 600, 800, 600, 800,
			500, 700, 500, 700, 500, 700, 500, 700,
			450, 600, 450, 600, 450, 600, 450, 600, 450, 600, 450, 600, 450, 600, 450, 600,
			430, 550, 430, 550, 430, 550, 430, 550, 430, 550,
			430, 530, 430, 530, 430, 530, 430, 530, 430, 530, 430, 530, 430, 530, 430, 530, 430, 530,
			420, 500, 420, 500, 420, 500, 420, 500, 420, 500, 420, 500, 420, 500, 420, 500, 420, 500, 420, 500,
			400, 480, 400, 480, 400, 480, 400, 480, 400, 480, 400, 480, 400, 480, 400, 480, 400, 480, 400, 480,
			380, 450, 380, 450, 380, 450, 380, 450, 380, 450, 380, 450, 380, 450, 380, 450, 380, 450, 380, 450,
			350, 450, 350, 450, 350, 450, 350, 450, 350, 450, 350, 450, 350, 450, 350, 450, 350, 450, 350, 450,
			350, 430, 350, 430, 350, 430, 350, 430, 350, 430, 350, 430, 350, 430, 350, 430, 350, 430, 350, 430,
			350, 430, 350, 430, 350, 430, 350, 430, 350, 430, 350, 430, 350, 430, 350, 430, 350, 430,
			350, 400, 350, 400, 350, 400, 350, 400, 350, 400, 350, 400, 350, 400, 350, 400, 350, 400, 350, 400
		});

    	// The handler is attached before Start, so a Started event raised while Start runs still
    	// reaches it. The success flag is ignored, so the title scene loads either way.
    	LeanplumSDK.Leanplum.Started += (success => Splash.Instance.ToTitleScene());
		LeanplumSDK.Leanplum.Start();
	}
}
