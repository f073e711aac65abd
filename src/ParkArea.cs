/*
 * Parking check for one bay. Time builds toward completeTime while the center trigger holds a
 * target moving slower than 0.1 horizontally and, if needDir is set, facing within 45 degrees of
 * the bay. A spawned ParkInfo bar shows the progress, and any movement resets the time to zero. On
 * reaching completeTime the bay marks success, removes the bar, sends ParkOK with the target and
 * posts the ParkCompleteSendMessge notification, after which Update does nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ParkArea : MonoBehaviour 
{
    public ParkTriger[] Sides;
    public ParkTriger center;
    public float angle;
    public float time;

    public float progress;

    public bool succeed;

    public GameObject parkinfo;

    public bool needDir;

    private float targetSpeed;

    public ParkInfo bar;

    public float completeTime = 2;

    public string ParkCompleteSendMessge="ParkComplete";

	void Start () 
	{
	
	}
	
	void Update () 
	{

        if (succeed == true)
            return;

        if (center.hitCount > 0 && !succeed)
        {
            if (center.target == null)
            {
                return;
            }
            // Speed comes from the rigidbody on the target's parent, with y dropped so that only
            // horizontal movement counts.
            Vector3 s = center.target.parent.GetComponent<Rigidbody>().velocity;
            s.y = 0;
            targetSpeed = s.magnitude;
            if (center.hitCount > 0 && targetSpeed < 0.1f )
            {
                if (needDir)
                {
                    // Vector3.Angle returns 0 to 180, so the car must face within 45 degrees of
                    // the bay's forward; a car backed in at 180 does not count.
                    angle = Vector3.Angle(transform.forward, center.target.forward);
                    if (angle > 45)
                        return;
                }
                if (!bar)
                {
                    bar = Instantiate(parkinfo).GetComponent<ParkInfo>();
                }

                time += Time.deltaTime;
                if (time >= completeTime)
                {
                    // Clamping makes progress come out at exactly 1 on completion.
                    time = completeTime;
                    succeed = true;
                    Hashtable ht = new Hashtable();
                    ht.Add("fuck", this.gameObject);
                    if (bar)
                    {
                        Destroy(bar.gameObject);
                    }
                    gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);
                    NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);
                }
                bar.SetBar(progress);
            }
            else
            {
                time = 0;

            }

            // With a completeTime of 2 and 1.5 s held still, progress is 0.75.
            progress = time / completeTime;
        }
        else
        {
            if (bar)
            {
                Destroy(bar.gameObject);
            }
        }
	}
}
