using UnityEngine;

/// <summary>
/// Marks the pointer's collecting area.
/// </summary>
public class itemCollector : MonoBehaviour
{
}
