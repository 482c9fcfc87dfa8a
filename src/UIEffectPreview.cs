/*
 * On enable, applies order and sortingLayerName either to a Canvas on this object, added if
 * missing and set to override sorting, or, when isUI is false, to every Renderer in the hierarchy,
 * inactive ones included.
 */
using UnityEngine;

public class UIEffectPreview : MonoBehaviour
{
    /// <summary>
    /// The default of int.MinValue places the effect below everything on its layer until a real
    /// order is set.
    /// </summary>
    public int order = int.MinValue;
    public string sortingLayerName = "Default";
    public bool isUI = true;

    void OnEnable()
    {
        UpdateDepth();
    }

    #region Public Methods
    /// <summary>
    /// Public so callers can reapply after changing order, layer or isUI.
    /// </summary>
    public void UpdateDepth()
    {
        if ( isUI )
        {
            Canvas canvas = gameObject.GetComponent< Canvas >();
            if ( null == canvas )
            {
                canvas = gameObject.AddComponent< Canvas >();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
            canvas.sortingLayerName = sortingLayerName;
        }
        else
        {
            Renderer[] rendererArr = GetComponentsInChildren<Renderer>(true);
            for ( int i = 0; i < rendererArr.Length; ++i )
            {
                rendererArr[i].sortingOrder = order;
                rendererArr[i].sortingLayerName = sortingLayerName;
            }
        }
    }
    #endregion
}
