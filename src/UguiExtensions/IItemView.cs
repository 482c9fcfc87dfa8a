/*
 * Contract for an item view: a read-only type number and a settable RectTransform.
 */
using UnityEngine;

namespace UguiExtensions
{
    public interface IItemView
    {
        int ViewType { get; }
        RectTransform ItemRectTransform { get; set; }
    }
}
