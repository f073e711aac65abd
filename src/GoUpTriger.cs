using UnityEngine;
using System.Collections;

/// <summary>
/// Rider enter and exit trigger. V mounts and C dismounts while a collider is inside it; the state
/// change happens later, in the method the fade broadcasts.
/// </summary>
public class GoUpTriger : MonoBehaviour 
{
	public GameObject car;
	void Start () 
	{
	
	}
           
	void Update () 
	{
		if(havePeople && Input.GetKeyDown(KeyCode.V))
        {
            // DoRide is reached only by name through the fade's broadcast to this object and its
            // children. A renamed method is skipped silently (DontRequireReceiver).
            FadeEffect.DoFade(1.0f, gameObject, "DoRide");
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Ride");
        }

        if (havePeople && Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1.0f, gameObject, "DoUnRide");
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Ride");
        }
        
	}

    void DoUnRide()
    {
        Hashtable ht = new Hashtable();
        ht.Add("RideCar", this);
        // The car is disabled before the notice is posted, so listeners already see it unusable.
        car.GetComponent<VehicleController>().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", ht);
    }

    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable ht=new Hashtable();
        ht.Add("RideCar",this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar",ht);
    }

    /// <summary>
    /// Any collider entering or leaving flips this, whatever it is.
    /// </summary>
    public bool havePeople;
    void OnTriggerEnter (Collider other) 
    {
        havePeople = true;
    }

    void OnTriggerExit (Collider other) 
    {
        havePeople = false;
    }
}
