using UnityEngine;

/// <summary>
/// Holds the description shown beside a condition row on the map.
/// </summary>
public class UpgradingDescription : MonoBehaviour
{
}
