/*
 * Wires two buttons on start: the target button runs clickAction and then destroys this object,
 * and the destroy button only destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipShow : MonoBehaviour {

    public Button targetButton;
    public Button destroyButton;
   public UnityEngine.Events.UnityAction clickAction;
    // Use this for initialization
    void Start () {
        targetButton.onClick.AddListener(TargetButtonClicked);
        destroyButton.onClick.AddListener(DestroyButtonClicked);
    }

    // Update is called once per frame
    void Update () {
	
	}
    public void TargetButtonClicked()
    {
        // With no clickAction assigned, the target button does nothing, and the tip is not closed
        // either.
        if (clickAction!=null)
        {
            clickAction();
            Destroy(gameObject);
        }
    }
    public void DestroyButtonClicked()
    {
        Destroy(gameObject);
    }
}
