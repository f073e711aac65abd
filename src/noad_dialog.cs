/*
 * Dialog that hides itself at start and hides again when Click_ok is called.
 */
using UnityEngine;

public class noad_dialog : MonoBehaviour {
    public GameObject okbutton;
    // Use this for initialization
    void Start () {
        this.gameObject.SetActive(false);
    }
	
    public void Click_ok()
    {
        
        this.gameObject.SetActive(false);
        
    }
}
