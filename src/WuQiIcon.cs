using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 武器图标: the weapon's sprite from Resources/Image on this object's Image.
/// </summary>
public class WuQiIcon : MonoBehaviour
{
    private Image _image;

    public void SetIcon(WuQiType p_type)
    {
        if (_image == null)
        {
            _image = GetComponent<Image>();
        }
        _image.sprite = Resources.Load("Image/WuQi" + ((int)p_type + 1).ToString("000"), typeof(Sprite)) as Sprite;
    }
}
