/*
 * Sets the fill amount of the Image on the same object, scaled by offsetMul.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Mask))]
public class FillImage : MonoBehaviour {

    public Mask mask;
    public Image maskImage;
    [Range(0,1)]
    public float targetProcess;
    public float offsetMul=0.8f;
    void Reset()
    {
        mask = GetComponent<Mask>();
        maskImage = GetComponent<Image>();
    }
    public void ChangeValue(float _value)
    {
        // With the default multiplier of 0.8, a value of 0.5 gives a fill of 0.4, and 1 fills only
        // 80%.
        maskImage.fillAmount =_value*offsetMul;
    }
}
