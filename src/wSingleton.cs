using UnityEngine;
using UnityEngine.EventSystems;

public class wSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    // caching the instance variable for performance
    private static T m_instance;

    // accessor for instances. You could use a GetInstance() instead if you want to call the cache without accessing as value
    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                // Covers access before Awake has run; stays null when no instance exists in the
                // scene.
                m_instance = FindObjectOfType<T>();
            }
            return m_instance;
        }
    }

    // caching our instance as soon as the script gets loaded, if one already exists then destroy this duplicate
    public virtual void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this as T;
        }
        else
        {
            if (this != m_instance)
            {
                // Removes the duplicate's whole GameObject, not only this component.
                Destroy(gameObject);
            }
        }
    }
}
