/// <summary>
/// Particle effect kinds; SMOKEBULK is the only member, with value 0.
/// </summary>
public enum ParticleType
{
    SMOKEBULK
}
