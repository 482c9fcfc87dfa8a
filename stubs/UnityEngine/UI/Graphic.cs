// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic (engine not available): color, material and
// raycast target of a UI element; marking it dirty queues a rebuild in which OnPopulateMesh fills a
// VertexHelper (by default from OnFillVBO, by default the rect as one quad) and the result is handed
// to the CanvasRenderer. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        static Material defaultUI;
        public static Material defaultGraphicMaterial
        {
            get
            {
                if (defaultUI == null) defaultUI = new Material(Shader.Find("UI/Default"));
                return defaultUI;
            }
        }
        protected static Texture2D s_WhiteTexture { get { return Texture2D.whiteTexture; } }

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = new Color(1f, 1f, 1f, 1f);
        [SerializeField] bool m_RaycastTarget = true;
        bool vertsDirty, materialDirty;

        public virtual Color color
        {
            get { return m_Color; }
            set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); }
        }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return Canvas.FindFor(transform); } }
        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }

        // Drawing order within the root canvas (later is on top), -1 when not under an active canvas.
        public int depth
        {
            get
            {
                var c = canvas;
                if (c == null || !isActiveAndEnabled) return -1;
                int i = 0;
                foreach (var g in c.rootCanvas.GetComponentsInChildren<Graphic>())
                {
                    if (g == this) return i;
                    i++;
                }
                return -1;
            }
        }

        public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { if (m_Material == value) return; m_Material = value; SetMaterialDirty(); }
        }
        public virtual Texture mainTexture { get { return s_WhiteTexture; } }

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetLayoutDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
        public virtual void SetVerticesDirty()
        {
            if (!IsActive()) return;
            vertsDirty = true;
            CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this);
        }
        public virtual void SetMaterialDirty()
        {
            if (!IsActive()) return;
            materialDirty = true;
            CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this);
        }

        protected override void OnEnable() { base.OnEnable(); SetAllDirty(); }
        protected override void OnDisable()
        {
            CanvasUpdateRegistry.UnRegisterCanvasElementForRebuild(this);
            var cr = GetComponent<CanvasRenderer>();
            if (cr != null) cr.Clear();
            if (rectTransform != null) LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        public virtual void Rebuild(CanvasUpdate update)
        {
            // Culled renderers are not skipped here; Unity returns early when the CanvasRenderer
            // is culled.
            if (update != CanvasUpdate.PreRender) return;
            if (vertsDirty) { UpdateGeometry(); vertsDirty = false; }
            if (materialDirty) { UpdateMaterial(); materialDirty = false; }
        }
        public virtual void LayoutComplete() { }
        public virtual void GraphicUpdateComplete() { }

        protected virtual void UpdateMaterial()
        {
            // The material is set as it is; Unity first passes it through each IMaterialModifier
            // on the object, such as a Mask.
            if (IsActive()) canvasRenderer.SetMaterial(material, mainTexture);
        }
        protected virtual void UpdateGeometry()
        {
            // Mesh modifier components such as Shadow or Outline are not run here; Unity lets each
            // IMeshModifier change the mesh before it goes to the CanvasRenderer.
            using (var vh = new VertexHelper())
            {
                var r = rectTransform.rect;
                if (r.width >= 0f && r.height >= 0f) OnPopulateMesh(vh);
                canvasRenderer.SetVertices(vh.Vertices, vh.currentVertCount);
            }
        }

        // The default mesh: the quads that OnFillVBO lists, four vertices each.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var list = new List<UIVertex>();
            OnFillVBO(list);
            var quad = new UIVertex[4];
            for (int i = 0; i + 3 < list.Count; i += 4)
            {
                list.CopyTo(i, quad, 0, 4);
                vh.AddUIVertexQuad(quad);
            }
        }

        // The mesh of older versions of the UI: quads, four vertices each.
        protected virtual void OnFillVBO(List<UIVertex> vbo)
        {
            var r = GetPixelAdjustedRect();
            var v = UIVertex.simpleVert;
            v.color = color;
            v.position = new Vector3(r.xMin, r.yMin); v.uv0 = new Vector2(0f, 0f); vbo.Add(v);
            v.position = new Vector3(r.xMin, r.yMax); v.uv0 = new Vector2(0f, 1f); vbo.Add(v);
            v.position = new Vector3(r.xMax, r.yMax); v.uv0 = new Vector2(1f, 1f); vbo.Add(v);
            v.position = new Vector3(r.xMax, r.yMin); v.uv0 = new Vector2(1f, 0f); vbo.Add(v);
        }

        /// <summary>
        /// The rect comes back unchanged; Unity snaps it to whole pixels when the canvas is pixel
        /// perfect and not in world space.
        /// </summary>
        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }

        public virtual void SetNativeSize() { }

        // False when a raycast filter on this object or a parent (a CanvasGroup, a Mask, an
        // ICanvasRaycastFilter script) rejects the point; an override-sorting canvas ends the search.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled) return false;
            bool ignoreParentGroups = false;
            for (var t = transform; t != null;)
            {
                bool goOn = true;
                foreach (var c in t.GetComponents<Component>())
                {
                    var cv = c as Canvas;
                    if (cv != null && cv.isActiveAndEnabled && cv.overrideSorting) goOn = false;
                    var filter = c as ICanvasRaycastFilter;
                    if (filter == null) continue;
                    var b = c as Behaviour;
                    if (b != null && !b.enabled) continue;
                    var group = c as CanvasGroup;
                    if (group != null)
                    {
                        if (ignoreParentGroups) continue;
                        if (group.ignoreParentGroups) ignoreParentGroups = true;
                    }
                    if (!filter.IsRaycastLocationValid(sp, eventCamera)) return false;
                }
                t = goOn ? t.parent : null;
            }
            return true;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField] bool m_Maskable = true;
        public bool maskable
        {
            get { return m_Maskable; }
            set { if (m_Maskable == value) return; m_Maskable = value; SetMaterialDirty(); }
        }
        // Masks are not drawn with a stencil here, so the material is left as it is.
        public virtual Material GetModifiedMaterial(Material baseMaterial) { return baseMaterial; }
    }
}
