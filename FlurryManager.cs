using UnityEngine;

/// <summary>
/// The analytics object MainMenu creates by name; nothing is called on it.
/// </summary>
public class FlurryManager : MonoBehaviour {
}
