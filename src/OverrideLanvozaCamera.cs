/*
 * Holds a named camera setting and its target, which can be pushed onto a SmoothFollow or captured
 * from the scene's current one.
 */
using UnityEngine;

public class OverrideLanvozaCamera : MonoBehaviour {

    /// <summary>
    /// 摄像机的名字，可以自定义
    /// </summary>
    public string cameraName;

    /// <summary>
    /// 摄像机目标
    /// </summary>
    public Transform cameraTarget;

    /// <summary>
    /// 对象所有摄像机的配置表
    /// </summary>
    public SmoothFollowData cameraData;

    public void OverrideTargetData(SmoothFollow nowCamera)
    {
        nowCamera.OverrideCamera(cameraData, cameraTarget);
    }

    /// <summary>
    /// 当前摄像机的数据
    /// </summary>
    [ContextMenu("获取当前的摄像机信息")]
    public void ReadNowCameraData()
    {
        // Takes the first SmoothFollow found in the scene, then reads both the name and the data
        // from its current follow data.
        SmoothFollow smoothCamera = GameObject.FindObjectOfType<SmoothFollow>();
        this.cameraName = smoothCamera.nowFollowData.name;
        this.cameraData = smoothCamera.nowFollowData.Copy();
    }
}
