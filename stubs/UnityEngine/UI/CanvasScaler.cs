// Stand-in for UnityEngine.UI.CanvasScaler (engine not available): sets its root canvas's scaleFactor
// from the Screen size each frame: constant, or scaled from a reference resolution (matching width,
// height or a mix of both, expanding or shrinking), or from the screen dpi.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : EventSystems.UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
        public enum Unit { Centimeters, Millimeters, Inches, Points, Picas }

        [SerializeField] ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
        [SerializeField] float m_ReferencePixelsPerUnit = 100f;
        [SerializeField] float m_ScaleFactor = 1f;
        [SerializeField] Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
        [SerializeField] ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        [SerializeField] float m_MatchWidthOrHeight;
        [SerializeField] Unit m_PhysicalUnit = Unit.Points;
        [SerializeField] float m_FallbackScreenDPI = 96f, m_DefaultSpriteDPI = 96f;

        public ScaleMode uiScaleMode { get { return m_UiScaleMode; } set { m_UiScaleMode = value; Handle(); } }
        public float referencePixelsPerUnit { get { return m_ReferencePixelsPerUnit; } set { m_ReferencePixelsPerUnit = value; Handle(); } }
        public float scaleFactor { get { return m_ScaleFactor; } set { m_ScaleFactor = Mathf.Max(0.01f, value); Handle(); } }
        public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; Handle(); } }
        public ScreenMatchMode screenMatchMode { get { return m_ScreenMatchMode; } set { m_ScreenMatchMode = value; Handle(); } }
        public float matchWidthOrHeight { get { return m_MatchWidthOrHeight; } set { m_MatchWidthOrHeight = value; Handle(); } }
        public Unit physicalUnit { get { return m_PhysicalUnit; } set { m_PhysicalUnit = value; Handle(); } }
        public float fallbackScreenDPI { get { return m_FallbackScreenDPI; } set { m_FallbackScreenDPI = value; Handle(); } }
        public float defaultSpriteDPI { get { return m_DefaultSpriteDPI; } set { m_DefaultSpriteDPI = value; Handle(); } }

        protected override void OnEnable() { base.OnEnable(); Handle(); }
        protected override void OnDisable()
        {
            var c = GetComponent<Canvas>();
            if (c != null) { c.scaleFactor = 1f; c.referencePixelsPerUnit = 100f; }
            base.OnDisable();
        }
        protected virtual void Update() { Handle(); }

        protected virtual void Handle()
        {
            var c = GetComponent<Canvas>();
            if (c == null || !c.isRootCanvas || !isActiveAndEnabled) return;
            float factor = m_ScaleFactor;
            if (c.renderMode != RenderMode.WorldSpace)
            {
                float w = Screen.width, h = Screen.height;
                if (m_UiScaleMode == ScaleMode.ScaleWithScreenSize && m_ReferenceResolution.x > 0f && m_ReferenceResolution.y > 0f)
                {
                    float sx = w / m_ReferenceResolution.x, sy = h / m_ReferenceResolution.y;
                    if (m_ScreenMatchMode == ScreenMatchMode.Expand) factor = Mathf.Min(sx, sy);
                    else if (m_ScreenMatchMode == ScreenMatchMode.Shrink) factor = Mathf.Max(sx, sy);
                    else
                    {
                        float lw = (float)System.Math.Log(sx, 2), lh = (float)System.Math.Log(sy, 2);
                        factor = Mathf.Pow(2f, lw + (lh - lw) * Mathf.Clamp01(m_MatchWidthOrHeight));
                    }
                }
                else if (m_UiScaleMode == ScaleMode.ConstantPhysicalSize)
                {
                    float dpi = Screen.dpi > 0f ? Screen.dpi : m_FallbackScreenDPI;
                    float per = m_PhysicalUnit == Unit.Centimeters ? 2.54f : m_PhysicalUnit == Unit.Millimeters ? 25.4f : m_PhysicalUnit == Unit.Inches ? 1f : m_PhysicalUnit == Unit.Points ? 72f : 6f;
                    factor = dpi / per;
                }
            }
            c.scaleFactor = factor;
            c.referencePixelsPerUnit = m_ReferencePixelsPerUnit;
        }
    }
}
