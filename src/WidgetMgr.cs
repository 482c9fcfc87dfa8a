using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The widgets of a list item, by index: a BaseItemView reaches an item's texts, images and buttons
/// through this list instead of by child name.
/// </summary>
public class WidgetMgr : MonoBehaviour
{
    public List<Transform> widgets = new List<Transform>();
}
