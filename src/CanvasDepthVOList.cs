using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The CanvasDepthVOs of a UI in the order they are applied; when present it takes the place of
/// the ones found below the UI.
/// </summary>
public class CanvasDepthVOList : MonoBehaviour
{
    public List<CanvasDepthVO> list = new List<CanvasDepthVO>();
}
