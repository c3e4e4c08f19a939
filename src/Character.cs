/*
 * Base for animated combatants. It drives an Animator through one integer "State" parameter and
 * samples the animator each frame to track the current and previous animation state. It also runs
 * a decaying positional shake. Init must run before Update or any action, because it finds the
 * FirePoint, HitPoint and DirtPoint children and the Animator, and attaches the particle systems.
 * Actions write a state request into State. resetForTransition puts State back to 0 once the
 * sampled state matches the request. isInState gives a pending request priority over the sampled
 * state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public abstract class Character : MonoBehaviour
{
	/* === CONSTANTS === */
	protected enum AnimState
	{
		/// <summary>
		/// These integers are what gets written to the animator's State parameter, and 0 means no
		/// pending request.
		/// </summary>
		IDLE = 1,
		SHOOTING = 2,
		HIT = 3,
		DYING = 4,
		DEAD = 5,
		RECOVERING = 6,
		LAUGHING = 7,
		BLOCKING = 8,
		SHIELD_HIT = 9,
		DEFLECTING = 10
	}
	
	protected enum ParticleType
	{
		Gunfire,
		Hit,
		Deflect,
		Dirt,
		/// <summary>
		/// MAX only sizes the effects array. Init attaches no system to the Deflect slot, so it
		/// stays null.
		/// </summary>
		MAX
	}
	
	protected readonly int HASH_PARAM_STATE;
	/// <summary>
	/// Full-path hashes of the layer-0 states, searched by value in updateAnimationState to turn
	/// the animator's current hash back into an AnimState.
	/// </summary>
	protected readonly Dictionary<AnimState, int> animStateHashes;
	
	/* === PROTECTED PROPERTIES === */
	protected Animator animator;
	
	protected AnimState animationState;
	protected AnimState prevAnimationState;
	
	protected Transform rootTr;
	protected Transform firePoint;
	protected Transform hitPoint;
	protected Transform dirtPoint;
	
	protected ParticleSystem[] effects;
	
	/// <summary>
	/// Milliseconds. It is set back to 0 by Reset and by NotifyWallState, and subclasses compare it
	/// in IsShootable.
	/// </summary>
	protected float reactionMs;
	
	protected bool shaking;
	protected float shakeDurationMs;
	protected float shakeIntensity;
	protected float shakeMsElapsed;
	protected Action onShakeComplete;
	/// <summary>
	/// Captured in Init. Shake offsets are measured from it and the transform is restored to it
	/// when the shake ends.
	/// </summary>
	protected Vector3 origPosition;
	protected bool playedDirt;
	
	/* === CONSTRUCTORS === */
	protected Character()
		: base()
	{
		HASH_PARAM_STATE = Animator.StringToHash("State");
		Dictionary<AnimState, int> hashes = new Dictionary<AnimState, int>();
		hashes.Add(AnimState.IDLE, Animator.StringToHash("Base.Idle"));
		hashes.Add(AnimState.SHOOTING, Animator.StringToHash("Base.Shoot"));
		hashes.Add(AnimState.HIT, Animator.StringToHash("Base.Hit"));
		hashes.Add(AnimState.DYING, Animator.StringToHash("Base.Die"));
		hashes.Add(AnimState.DEAD, Animator.StringToHash("Base.Dead"));
		hashes.Add(AnimState.RECOVERING, Animator.StringToHash("Base.Recover"));
		hashes.Add(AnimState.LAUGHING, Animator.StringToHash("Base.Laugh"));
		hashes.Add(AnimState.BLOCKING, Animator.StringToHash("Base.Block"));
		hashes.Add(AnimState.SHIELD_HIT, Animator.StringToHash("Base.ShieldHit"));
		hashes.Add(AnimState.DEFLECTING, Animator.StringToHash("Base.Deflect"));
		animStateHashes = hashes;
	}
	
	/* === PUBLIC ACCESSORS === */
	protected virtual Dictionary<AnimState, int> ANIM_STATE_HASHES { get { return animStateHashes; } }
	public float ReactionMs { get { return reactionMs; } }
	
	/* === PUBLIC METHODS === */
	public virtual void Init()
	{
		rootTr = transform;
		origPosition = rootTr.position;
						
		Transform[] transforms = GetComponentsInChildren<Transform>();
		// The search stops once all three points are found. A child that is missing leaves its
		// field null, and that null is what gets passed when its particle system is attached.
		for (int i = 0, cnt = transforms.Length; i < cnt; i++)
		{
			if (transforms[i].name == "FirePoint")
			{
				firePoint = transforms[i];
			}
			else if (transforms[i].name == "HitPoint")
			{
				hitPoint = transforms[i];
			}
			else if (transforms[i].name == "DirtPoint")
			{
				dirtPoint = transforms[i];
			}
			
			if (firePoint && hitPoint && dirtPoint)
			{
				break;
			}
		}
		
		animator = GetComponent<Animator>();
		
		effects = new ParticleSystem[(int)ParticleType.MAX];
		effects[(int)ParticleType.Gunfire] = AttachedParticleManager.Instance.AttachParticleSystem(AttachedParticleType.Gunfire, firePoint);
		effects[(int)ParticleType.Hit] = AttachedParticleManager.Instance.AttachParticleSystem(AttachedParticleType.CharacterHit, hitPoint);
		effects[(int)ParticleType.Dirt] = AttachedParticleManager.Instance.AttachParticleSystem(AttachedParticleType.Dirt, dirtPoint);
	}
	
	public virtual void Reset()
	{
		Idle();
		reactionMs = 0;
	}
	
	public void Destroy()
	{
		RoundManager.Instance.RemoveCharacter(this);	
		Destroy(gameObject);
	}
	
	public virtual void Update()
	{
		// The request is cleared against last frame's sampled state before this frame's state is
		// sampled.
		resetForTransition();
		updateAnimationState();
		
		if (shaking)
		{
			shakeMsElapsed += SceneManager.DtMs;
			// Example: a 400 ms shake at intensity 0.35 has, after 100 ms, ratio 0.25, falloff
			// 0.75 and amount 0.2625. Each axis is scaled by 1 minus that axis of forward. Facing
			// +z gives no z offset, and facing -z doubles it.
			float ratio = shakeMsElapsed / shakeDurationMs;
			float falloff = 1 - ratio;
			float x = UnityEngine.Random.Range(-1f, 1f);
			float y = UnityEngine.Random.Range(-1f, 1f);
			float z = UnityEngine.Random.Range(-1f, 1f);
			float amount = shakeIntensity * falloff;
			x *= amount * (1 - rootTr.forward.x);
			y *= amount * (1 - rootTr.forward.y);
			z *= amount * (1 - rootTr.forward.z);
			rootTr.position = new Vector3(origPosition.x + x, origPosition.y + y, origPosition.z + z);
			// The last frame snaps back to origPosition, so any overshoot past the duration is not
			// left visible.
			if (shakeMsElapsed >= shakeDurationMs)
			{
				rootTr.position = origPosition;
				shaking = false;
				if (onShakeComplete != null)
				{
					onShakeComplete();
				}
			}
		}
	}
	
	public virtual void NotifyWallState(bool open)
	{
		reactionMs = 0;
	}
	
	public virtual void Idle()
	{
		changeAnimationState(AnimState.IDLE);
	}
	
	public virtual void Shoot()
	{
		changeAnimationState(AnimState.SHOOTING);
	}

	public virtual void Fire()
	{
		AudioManager.Instance.PlaySfx("Gunfire");

		AttachedParticleManager.Instance.PlayParticleSystem(effects[(int)ParticleType.Gunfire]);
    }

	public void GroundImpact()
	{
		// The thud and dirt play once, until Resurrect or PlayerCharacter's recovery clears
		// playedDirt.
		if (!playedDirt)
		{
			AudioManager.Instance.PlaySfx("Thud");

			AttachedParticleManager.Instance.PlayParticleSystem(effects[(int)ParticleType.Dirt]);
		}
		
		playedDirt = true;
	}
	
	public virtual void Hit()
	{
		changeAnimationState(AnimState.HIT);
		
		// Die goes to the particle manager together with the hit effect, so the move to DYING is
		// left to that call rather than made here.
		AttachedParticleManager.Instance.PlayParticleSystem(effects[(int)ParticleType.Hit], Die);
	}
	
	public virtual void Die()
	{
		changeAnimationState(AnimState.DYING);
	}
	
	public virtual void Recover()
	{
		changeAnimationState(AnimState.RECOVERING);
	}
	
	public virtual void Laugh()
	{
		changeAnimationState(AnimState.LAUGHING);
	}
	
	public virtual void Block()
	{
		changeAnimationState(AnimState.BLOCKING);
	}
	
	public virtual void ShieldHit()
	{
		changeAnimationState(AnimState.SHIELD_HIT);
	}
	
	public virtual void Deflect()
	{
		AudioManager.Instance.PlaySfx("Deflect");
		
		changeAnimationState(AnimState.DEFLECTING);
	}
	
	/* === INTERFACE METHODS === */
	public abstract bool IsShootable(float reactionMs);
	
	/* === PROTECTED METHODS === */
	protected void shake(float intensity, int ms, Action onComplete = null)
	{
		// A new shake restarts from zero and replaces any earlier completion callback.
		shaking = true;
		shakeDurationMs = ms;
		shakeIntensity = intensity;
		shakeMsElapsed = 0;
		onShakeComplete = onComplete;
	}
	
	protected void updateAnimationState() 
	{
		AnimState animState = 0;
		AnimState maybeNextAnimState = 0;
		int hash = animator.GetCurrentAnimatorStateInfo(0).nameHash;
		// Every layer-0 animator state must be one of the hashed names, because First throws when
		// no entry matches.
		animState = ANIM_STATE_HASHES.First(x => x.Value == hash).Key;
		
		if (animator.IsInTransition(0))
		{
			hash = animator.GetNextAnimatorStateInfo(0).nameHash;
			maybeNextAnimState = ANIM_STATE_HASHES.First(x => x.Value == hash).Key;
		}
		
		prevAnimationState = animationState;
		// During a transition the destination counts as current, so a state is treated as left as
		// soon as the transition out of it begins.
		animationState = animator.IsInTransition(0) ? maybeNextAnimState : animState;
	}

	protected void resetForTransition()
	{
		// When the sampled state equals the requested value, State goes back to 0. That stops the
		// same request from firing the transition again. Both branches apply this same match test.
		if (animator.IsInTransition(0) && animator.GetInteger(HASH_PARAM_STATE) != 0)
		{
			if ((int)animationState == animator.GetInteger(HASH_PARAM_STATE))
			{
				animator.SetInteger(HASH_PARAM_STATE, 0);
			}
		}
		else if (animator.GetInteger(HASH_PARAM_STATE) != 0 && (int)animationState == animator.GetInteger(HASH_PARAM_STATE))
		{
			animator.SetInteger(HASH_PARAM_STATE, 0);
		}
	}
	
	protected IEnumerator reactCoroutine(float ms)
	{
		float t = 0;
		// Time runs on SceneManager's frame milliseconds. The wait ends early if the game stops
		// being updatable or the character leaves IDLE, and both conditions are checked again
		// before Shoot.
		while (t < ms)
		{
			t += SceneManager.DtMs;
			if (!GameManager.Instance.IsUpdatable() || !isInState(AnimState.IDLE))
			{
				// e.g. hit from a laugh or target destroy
				yield break;
			}
			yield return null;
		}
		
		if (!GameManager.Instance.IsUpdatable() || !isInState(AnimState.IDLE))
		{
			// e.g. hit from a laugh or target destroy
			yield break;
		}
		
		Shoot();
	}
	
	protected void changeAnimationState(AnimState state)
	{
		animator.SetInteger(HASH_PARAM_STATE, (int)state);
	}
	
	protected bool isInState(AnimState state)
	{
		int hash = animator.GetInteger(HASH_PARAM_STATE);
		// A pending request wins: right after Shoot sets State to 2, isInState(IDLE) is false even
		// though the animator still shows Idle.
		return hash == 0 ? animationState == state : hash == (int)state;
	}
	
	protected bool hasChangedFromState(AnimState state)
	{
		// This is true only on the single frame where the sampled state differs from the last one
		// and the last one was the given state.
		if (prevAnimationState != animationState)
		{
			return prevAnimationState == state;
		}
		
		return false;
	}

	public void setAnimatorSpeed(float speed)
	{
        animator.speed = speed;
    }
}
