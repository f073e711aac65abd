/*
 * Marks the object this component sits on to survive scene loads, each time the component is
 * enabled.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

    void OnEnable()
    {
        DontDestroyOnLoad(gameObject);
    }
}
