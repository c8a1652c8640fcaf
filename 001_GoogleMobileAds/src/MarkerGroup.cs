/*
 * Exposes this object's RectTransform, fetched on first access and cached; Unity's
 * destroyed-object check makes it fetch again if needed.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[AddComponentMenu("MiniMap/Marker Group")]
public class MarkerGroup : MonoBehaviour
{
    RectTransform _rectTransform = null;
    
    public RectTransform MarkerGroupRect
    {
        get
        {
            if (!_rectTransform)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            return _rectTransform;
        }
    }
}
