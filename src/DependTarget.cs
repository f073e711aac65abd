using UnityEngine;

/// <summary>
/// Holds a flag and a target, but Update does nothing with them.
/// </summary>
public class DependTarget : MonoBehaviour {
    public bool dependActive;
    public GameObject targetGameobject;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (dependActive)
        {
        }
    }
}
