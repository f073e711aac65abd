/*
 * Turns the object each frame to face the main camera, with the vertical part of the direction
 * scaled by offsetY.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour {

    public float offsetY = 0.5f;
    public bool isUseFace=true;
    void Update()
    {
        if (isUseFace)
        {
            Vector3 forward = Camera.main.transform.position - gameObject.transform.position;
            // With offsetY 0.5, a camera 4 units above gives a y of 2 before normalizing, so the
            // upward tilt is flattened.
            Vector3 direction = new Vector3(forward.x, forward.y * offsetY, forward.z).normalized;
            gameObject.transform.forward = direction;
        }
      
    }

    [ContextMenu("getcamera")]
    public void GetCamera()
    {
    }
}
