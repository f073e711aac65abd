/*
 * Switches a projector lamp on only while this object's renderer is visible, starting switched
 * off.
 */
using UnityEngine;

public class LampCull : MonoBehaviour
{
    public Projector light;

    private void Start()
    {
        light.enabled = false;
    }

    private void OnBecameInvisible()
    {
        light.enabled = false;
    }

    private void OnBecameVisible()
    {
        light.enabled = true;
    }
}
