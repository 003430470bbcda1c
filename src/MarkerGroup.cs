/*
 * Exposes this object's RectTransform, looked up on first access and cached; RequireComponent
 * guarantees that the object has one.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{
    private RectTransform _rectTransform;
    public RectTransform MarkerGroupRect
    {
        get
        {
            if(!_rectTransform)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }
}
