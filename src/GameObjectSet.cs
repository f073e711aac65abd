/*
 * Offers toggle and destroy actions on its own object, and one destroy variant also resets
 * TimeManager.scale to 1.
 */
using UnityEngine;

public class GameObjectSet : MonoBehaviour {

	public void ToggleActive()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }

    public void Destroy(float delaytime)
    {
        // Invoke finds the method by name, so after the delay it reaches the parameterless Destroy
        // overload below.
        Invoke("Destroy",delaytime);
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
    public void DestroyRecovyTime()
    {
        TimeManager.scale = 1;
        Destroy(gameObject);
    }

}
