using UnityEngine;

/// <summary>
/// Each elixir used adds rollbackTimeDuration seconds to the recorded best time.
/// </summary>
public class StopTimeScript : MonoBehaviour
{
    public int rollbackTimeDuration = 10;
}
