/*
 * Each frame, while the follow camera's current data is named "CarBack", sets that data's angle
 * offset Y to -45 when useAngel is true and to 0 when false, keeping X and Z.
 */
using UnityEngine;

public class CarBackCameraDeal : MonoBehaviour {
    /// <summary>
    /// 判读是否用反向摄像机
    /// </summary>
    public bool useAngel = false;
    SmoothFollow followcamera;
    private void Start()
    {
        // The SmoothFollow must sit on this same GameObject, because Update reads it every frame.
        followcamera = GetComponent<SmoothFollow>();
     }
    // Update is called once per frame
    void Update()
    {
        if (useAngel)
        {
            if (followcamera.nowFollowData.name == "CarBack")
            {
                followcamera.nowFollowData.angleOffset = new Vector3(followcamera.nowFollowData.angleOffset.x, -45, followcamera.nowFollowData.angleOffset.z);
            }
        }
        else
        {
            if (followcamera.nowFollowData.name == "CarBack")
            {
                followcamera.nowFollowData.angleOffset = new Vector3(followcamera.nowFollowData.angleOffset.x, 0, followcamera.nowFollowData.angleOffset.z);

            }
        }
    }
}
