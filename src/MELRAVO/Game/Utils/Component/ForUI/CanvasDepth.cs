/*
 * Applies a sorting layer and order, chosen by isUI, either to a Canvas on this object or to every
 * renderer beneath it. On the renderer path it can also swap shaders for clipping variants.
 * Nothing happens until UpdateDepth is called.
 */
using UnityEngine;
using Zero.ZeroEngine.Game;
using UnityEngine.UI;

namespace MELRAVO.Game.Utils.Component.ForUI
{
    /// <summary>
    /// 深度为[-100,100]
    /// </summary>
    public class CanvasDepth : MonoBehaviour
    {
        /// <summary>
        /// Defaults to int.MinValue; set it before calling UpdateDepth.
        /// </summary>
        public int order = int.MinValue;
        public string sortingLayerName = "MiddleLayer";

        public void UpdateDepth()
        {
            if (isUI)
            {
                Canvas tCanvas = gameObject.GetComponent<Canvas>();
                if (null == tCanvas)
                {
                    tCanvas = gameObject.AddComponent<Canvas>();
                    // A GraphicRaycaster is added only together with a newly created Canvas, so
                    // that canvas receives UI raycasts.
                    gameObject.AddComponent<GraphicRaycaster>();
                }

                // Override sorting lets a nested canvas use its own order instead of its parent's.
                tCanvas.overrideSorting = true;
                tCanvas.sortingOrder = order;
                tCanvas.sortingLayerName = sortingLayerName;
            }
            else
            {
                // Passing true includes renderers on inactive children.
                Renderer[] renderers = base.GetComponentsInChildren<Renderer>(true);
                foreach (Renderer item in renderers)
                {
                    if (isClip)
                    {
                        Material material = item.sharedMaterial;
                        if (material != null)
                        {
                            // Looks up a shader named after the current one plus "_clip"; if none
                            // is found the shader stays.
                            string shaderName = string.Format("{0}_clip", item.sharedMaterial.shader.name);
                            Shader clipShader = ShaderManager.Instance.FindShader(shaderName);
                            if (null != clipShader)
                            {
                                // Writing through material gives this renderer its own material
                                // instance, so the shared material and other renderers keep the
                                // original shader.
                                item.material.shader = clipShader;
                            }
                        }
                    }

                    item.sortingOrder = order;
                    item.sortingLayerName = sortingLayerName;
                }
            }
        }

        public bool isUI;
        public bool isClip;
    }
}
