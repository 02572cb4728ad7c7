using UnityEngine;

/// <summary>
/// The loading window's spinner (ILoadingWindow).
/// </summary>
public class NTVLoadingSpinner : MonoBehaviour
{
}
