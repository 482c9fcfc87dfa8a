/*
 * On enable, collects CanvasDepthVO entries for targetUI, taking the list on its CanvasDepthVOList
 * component when one exists and otherwise every CanvasDepthVO in its hierarchy, then adds a
 * CanvasDepth to each entry's object with that entry's order shifted by startOrder.
 */
using UnityEngine;
using System.Collections.Generic;
using MELRAVO.Game.Utils.Component.ForUI;

public class UIEffectTest2 : MonoBehaviour
{
    public GameObject targetUI;
    public int startOrder = 0;

    void OnEnable()
    {
        if ( null == targetUI )
            return;

        List< CanvasDepthVO > canvasDepthVOList = null;
        CanvasDepthVOList vol = targetUI.GetComponent< CanvasDepthVOList >();
        // When a CanvasDepthVOList exists, its list is used as-is, even if empty, and the
        // hierarchy is not searched.
        if ( null != vol )
        {
            canvasDepthVOList = vol.list;
        }
        else
        {
            CanvasDepthVO[] arr = targetUI.GetComponentsInChildren< CanvasDepthVO >();
            if ( null != arr && arr.Length > 0 )
            {
                canvasDepthVOList = new List< CanvasDepthVO >(arr);
            }
            else
            {
                canvasDepthVOList = new List< CanvasDepthVO >();
            }
        }

        int count = canvasDepthVOList.Count;
        for ( int i = 0; i < count; ++i )
        {
            CanvasDepthVO vo = canvasDepthVOList[i];
            // A new CanvasDepth is added on every OnEnable, so re-enabling this object adds
            // another one to each entry.
            CanvasDepth depth = vo.gameObject.AddComponent< CanvasDepth >();
            // Example: an entry order of 3 with startOrder 100 gives 103.
            depth.order = vo.order + startOrder;
            depth.isUI = vo.isUI;
            depth.UpdateDepth();
        }
    }
}
