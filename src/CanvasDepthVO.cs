using UnityEngine;

/// <summary>
/// The sorting order (relative to a start order) and the kind of one object whose depth
/// UIEffectTest2 sets with a CanvasDepth.
/// </summary>
public class CanvasDepthVO : MonoBehaviour
{
    public int order;
    public bool isUI;
}
