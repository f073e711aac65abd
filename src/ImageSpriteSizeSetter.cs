using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts a sprite on the Image and sizes it to the sprite's shape, fitted inside maxSize.
/// </summary>
public class ImageSpriteSizeSetter : MonoBehaviour
{
    public Vector2 maxSize = new Vector2(100, 100);

    public void SetSprite(Sprite sprite)
    {
        Image image = GetComponent<Image>();
        image.sprite = sprite;
        image.SetNativeSize();
        Vector2 size = image.rectTransform.sizeDelta;
        if (size.x > 0 && size.y > 0)
            image.rectTransform.sizeDelta = size * Mathf.Min(maxSize.x / size.x, maxSize.y / size.y);
    }
}
