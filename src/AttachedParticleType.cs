/// <summary>
/// Effect kinds; each value's number indexes DURATIONS in AttachedParticleManager.
/// </summary>
public enum AttachedParticleType
{
	Gunfire,
	CharacterHit,
	Dirt
}
