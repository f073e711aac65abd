using UnityEngine;

/// <summary>
/// Holds the name of the camera preset this button switches to.
/// </summary>
public class CarCameraButton : MonoBehaviour {
    /// <summary>
    /// 切换摄像机名字
    /// </summary>
    public string cameraName;

}
