/*
 * Rejects every raycast, so graphics on this object never receive clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class IgnoreClick : MonoBehaviour, ICanvasRaycastFilter
{
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return false;
    }
}
