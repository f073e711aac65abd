using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Eases the fill toward targetValue every frame using scaled time, so it halts while time scale is
/// 0.
/// </summary>
public class FillLerp : MonoBehaviour {

    public Image image;
    public float targetValue;
    public float changeSpeed;

	// Use this for initialization
	void Start () {

     

	}
	
	// Update is called once per frame
	void Update () {
        image.fillAmount = Mathf.Lerp(image.fillAmount, targetValue, changeSpeed * Time.deltaTime);
    }
}
