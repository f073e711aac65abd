using UnityEngine;

/// <summary>
/// Holds the chosen map variant (0 to 3) that Map and ItemSkin read when a scene starts.
/// </summary>
public class SceneChanger : MonoBehaviour
{
    public static int index = 0;
}
