using UnityEngine;

/// <summary>
/// Plays one particle effect per ParticleType, moved to where it is asked for.
/// </summary>
public class GenPart : MonoBehaviour
{
    private static GenPart instance;
    public ParticleSystem[] particles;

    void Awake()
    {
        instance = this;
    }

    public static void Generate(Vector3 position, ParticleType particleType)
    {
        ParticleSystem effect = instance.particles[(int)particleType];
        effect.transform.position = position;
        effect.Play();
    }
}
