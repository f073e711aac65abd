/*
 * Marks a trigger zone for taking a mission. When the object named ParkCube enters, it registers
 * itself on the shared MissionManager and, if the car has no mission, opens the mission panel for
 * pointName. Leaving the zone clears that registration.
 */
using UnityEngine;

public class MissionPoint : MonoBehaviour {

    public GameObject savePosition;
    public GameObject completePosition;
    public string pointName;
    /// <summary>
    /// Hides both marker objects at start; either may be left unassigned.
    /// </summary>
    void Start()
    {
        if (savePosition != null)
        {
            savePosition.SetActive(false);
        }
        if (completePosition != null)
        {
            completePosition.SetActive(false);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        // Only ParkCube counts, and only once the shared manager exists.
        if (col.name == "ParkCube"&&MissionManager.single!=null)
        {
            MissionManager.single.enterMissionPoint = this;
           

                if (!CarInfo.GetSingle().IsHaveMission)
                {
                    MissionUIManager.single.OpenMissionPanel(true, pointName);
                    // The panel is opened first, then its object is activated if inactive.
                    if (!MissionUIManager.single.gameObject.activeSelf)
                    {
                        MissionUIManager.single.gameObject.SetActive(true);
                    }
                }
            
        }
    }

    public void OnTriggerExit(Collider col)
    {
        if (col.name == "ParkCube"&&MissionManager.single!=null)
        {
            // Clears the registration on any ParkCube exit, whichever point set it.
            MissionManager.single.enterMissionPoint = null;
        }
    }
    [ContextMenu("GetPosition")]         // 执行GetPosition函数

    public void GetPoaition()

    {
        // Wires children named TrailPosition and CompletePosition from the editor context menu.
        savePosition = transform.FindChild("TrailPosition").gameObject;
        completePosition = transform.FindChild("CompletePosition").gameObject;
    }
}
