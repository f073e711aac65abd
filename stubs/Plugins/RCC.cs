// Stand-in for the car physics controllers (Realistic Car Controller's RCCCarControllerV2 and the VehicleController; not rebuilt): plain holders, no physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float steerAngle = 40f;
    public float maxspeed = 180f;
}

public class VehicleController : MonoBehaviour
{
    public bool isCanUse = true;
}
