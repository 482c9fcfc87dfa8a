/*
 * Renders UI text whose string can hold link tags and quad image tags. Setting text rewrites each
 * link into a color tag and records its character range as mesh vertex indices, recomputes the
 * preferred size, and records each quad's vertex index and sprite data. When the mesh is rebuilt,
 * those indices become click rectangles for links and positions for images, and the quad glyph is
 * collapsed. The next Update then places pooled child Image objects at those positions. A click is
 * tested against the link rectangles and reports the hit link's name through onLinkClick.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Zero.UI;

public class TextPic : Text, IPointerClickHandler {
    /// <summary>
    /// Vertex ranges of each link in the current text; refilled on every text assignment, with
    /// click rectangles rebuilt on each mesh rebuild.
    /// </summary>
    private readonly List<TextLinkData> linkList = new List<TextLinkData>();
    /// <summary>
    /// Pool of child images reused across updates; entries beyond the current picture count are
    /// deactivated, not destroyed.
    /// </summary>
    private readonly List<Image> imageCache = new List<Image>();
    /// <summary>
    /// Parallel to imageOrigin: entry i is the mesh vertex for the picture described by imageOrigin
    /// entry i.
    /// </summary>
    private readonly List<int> imageVertexIndex = new List<int>();
    private readonly List<TextPicData> imageOrigin = new List<TextPicData>();
    /// <summary>
    /// Pictures whose vertex exists in the latest mesh, in the order Update assigns them to pooled
    /// images.
    /// </summary>
    private readonly List<TextPicData> imageDatas = new List<TextPicData>();
    private readonly List<int> removeList = new List<int>();

    /// <summary>
    /// Set by the mesh rebuild and cleared by Update, so images are placed only after vertex
    /// positions exist.
    /// </summary>
    private bool isUpdatePic;
    private float preWidth;
    private float preHeight;

    public UnityAction<string> onLinkClick;

    /// <summary>
    /// Groups are atlas, sprite name, height and width ratio; either number may carry a percent
    /// sign.
    /// </summary>
    private static readonly Regex quadRegex = new Regex(@"<quad atlas=(.+?) name=(.+?) size=(\d*\.?\d+%?) width=(\d*\.?\d+%?) />", RegexOptions.Singleline);
    /// <summary>
    /// Groups are name, color, param and the visible link text.
    /// </summary>
    private static readonly Regex linkRegex = new Regex(@"<link name=(.+?) color=(.+?) param=(.*?)>(.+?)</link>");


    protected override void Awake() {
        base.Awake();

        preWidth = 0;
        preHeight = 0;
    }

    protected override void Start() {
        base.Start();
    }
    public override string text {
        get {
            return base.text;
        }
        // Order matters: base.text must hold the rewritten string before CalPreSize reads m_Text
        // and UpdateQuadImage matches text, so quad indices refer to the same string the mesh is
        // built from.
        set {
            base.text = ReplaceLink(value);
            CalPreSize();
            UpdateQuadImage();
        }
    }


    /// <summary>
    /// Returns the size cached by the text setter, not a fresh layout computation.
    /// </summary>
    public override float preferredWidth {
        get {
            return preWidth;
        }
    }

    public override float preferredHeight {
        get {
            return preHeight;
        }
    }

    private void CalPreSize() {
        // A height of 0 leaves the height unconstrained while the width is the rect's, so wrapping
        // follows the current width.
        TextGenerationSettings setting = GetGenerationSettings(new Vector2(rectTransform.rect.size.x, 0.0f));
        preHeight = cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, setting) / pixelsPerUnit;
        preWidth = cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, setting) / pixelsPerUnit;
        // Wider text is clamped to the rect width; when both x anchors sit at 1, alignment
        // switches to left for overflowing text and right for text that fits.
        if (preWidth > rectTransform.rect.size.x) {
            if (Mathf.Approximately(rectTransform.anchorMax.x, 1f) && Mathf.Approximately(rectTransform.anchorMin.x, 1f)) {
                alignment = TextAnchor.MiddleLeft;
            }
            preWidth = rectTransform.rect.size.x;
        } else {
            if (Mathf.Approximately(rectTransform.anchorMax.x, 1f) && Mathf.Approximately(rectTransform.anchorMin.x, 1f)) {
                alignment = TextAnchor.MiddleRight;
            }
        }
    }

    private string ReplaceLink(string str) {
        linkList.Clear();
        MatchCollection matches = linkRegex.Matches(str);
        StringBuilder sb = new StringBuilder();
        int start = 0;
        TextLinkData linkData = null;
        foreach (Match match in matches) {
            linkData = new TextLinkData();
            linkData.name = match.Groups[1].Value;
            linkData.param = match.Groups[3].Value;
            sb.Append(str.Substring(start, match.Index - start));
            sb.Append(string.Format("<color={0}>", match.Groups[2].Value));
            // Ranges count four vertices per character of the rewritten string, tag characters
            // included. With "ab" before a red link reading "Go", the builder holds
            // "ab<color=red>" (13 chars), so startIndex is 52 and endIndex 52 + 8 - 1 = 59.
            linkData.startIndex = sb.Length * 4;
            linkData.endIndex = linkData.startIndex + match.Groups[4].Value.Length * 4 - 1;
            linkList.Add(linkData);
            sb.Append(string.Format("{0}</color>", match.Groups[4].Value));
            start = match.Index + match.Length;
        }
        // Appends the tail after the last match, or the whole string when nothing matched.
        sb.Append(str.Substring(start, str.Length - start));
        return sb.ToString();
    }

    private void UpdateQuadImage() {
        imageVertexIndex.Clear();
        imageOrigin.Clear();
        foreach (Match match in quadRegex.Matches(text)) {
            int picIdx = match.Index;
            // The +3 picks the fourth vertex of the tag's first character.
            int vertexIndex = picIdx * 4 + 3;
            imageVertexIndex.Add(vertexIndex);
            // The size group becomes the height and the width group is a ratio of it. size=30
            // width=1.5 gives 30 by 45; a percent size is a share of the font size, so size=50%
            // at font size 30 gives 15, and width=150% is 1.5.
            imageOrigin.Add(new TextPicData(match.Groups[1].Value, match.Groups[2].Value, ParseSize(match.Groups[3].Value, fontSize), ParseSize(match.Groups[4].Value, 1f)));
        }
    }

    private static float ParseSize(string value, float whole) {
        return value.EndsWith("%") ? float.Parse(value.TrimEnd('%')) / 100f * whole : float.Parse(value);
    }

    protected override void OnPopulateMesh(VertexHelper toFill) {
        base.OnPopulateMesh(toFill);
        UIVertex vert = new UIVertex();
        TextLinkData link = null;
        for (int idx = 0; idx < linkList.Count; idx++) {
            link = linkList[idx];
            link.clickAreaList.Clear();
            // A link starting beyond the generated vertices keeps an empty click list and cannot
            // be hit.
            if (link.startIndex < toFill.currentVertCount) {
                toFill.PopulateUIVertex(ref vert, link.startIndex);
                Vector3 pos = vert.position;
                Bounds bounds = new Bounds(pos, Vector3.zero);
                for (int i = link.startIndex; i < link.endIndex; i++) {
                    if (i >= toFill.currentVertCount) {
                        break;
                    }
                    toFill.PopulateUIVertex(ref vert, i);
                    pos = vert.position;
                    // A vertex left of the box's minimum x means the link wrapped to a new line,
                    // so the box is closed and a new one begins, giving one rectangle per line.
                    if (pos.x < bounds.min.x) {
                        link.clickAreaList.Add(new Rect(bounds.min, bounds.size));
                        bounds = new Bounds(pos, Vector3.zero);
                    } else {
                        bounds.Encapsulate(pos);
                    }
                }
                link.clickAreaList.Add(new Rect(bounds.min, bounds.size));
            }
        }

        imageDatas.Clear();
        for (int idx = 0; idx < imageVertexIndex.Count; idx++) {
            int index = imageVertexIndex[idx];
            if (index < toFill.currentVertCount) {
                TextPicData picData = imageOrigin[idx];
                toFill.PopulateUIVertex(ref vert, index);
                // Centres the image half its width right of the vertex and raises it by its height
                // divided by 2.7.
                picData.anchoredPosition = new Vector2(vert.position.x + picData.width / 2f, vert.position.y + picData.height / 2.7f);
                imageDatas.Add(picData);
                toFill.PopulateUIVertex(ref vert, index - 3);
                Vector3 pos = vert.position;
                // Vertices index, index-1 and index-2 take the position of index-3, collapsing
                // that character's quad to zero area.
                for (int i = index, m = index - 3; i > m; i--) {
                    toFill.PopulateUIVertex(ref vert, index);
                    vert.position = pos;
                    toFill.SetUIVertex(vert, i);
                }
            }
        }

        isUpdatePic = true;
    }

    void Update() {
        if (isUpdatePic) {
            // Destroyed children leave null entries; dropping them and, if none remain,
            // re-collecting children named Text_Pic rebuilds the pool from the hierarchy.
            imageCache.RemoveAll(image => image == null);
            if (imageCache.Count == 0) {
                for (int idx = 0; idx < transform.childCount; idx++) {
                    Transform child = transform.GetChild(idx);
                    if (child.name == "Text_Pic") {
                        imageCache.Add(child.GetComponent<Image>());
                    }
                }
            }

            TextPicData imageData = null;
            for (int idx = 0; idx < imageDatas.Count; idx++) {
                imageData = imageDatas[idx];
                if (idx >= imageCache.Count) {
                    GameObject new_ImageGo = new GameObject("Text_Pic", typeof(Image));
                    new_ImageGo.layer = gameObject.layer;
                    Transform goTransform = new_ImageGo.transform;
                    if (goTransform) {
                        goTransform.SetParent(transform);
                        goTransform.localPosition = Vector3.zero;
                        goTransform.localRotation = Quaternion.identity;
                        goTransform.localScale = Vector3.one;
                    }
                    Image new_Image = new_ImageGo.GetComponent<Image>();
                    new_Image.type = Image.Type.Sliced;
                    imageCache.Add(new_Image);
                }
                string spriteName = imageData.name;
                Image curImage = imageCache[idx];
                // The sprite is requested only when its name differs, so repeated updates do not
                // reload it.
                if (curImage.sprite == null || curImage.sprite.name != spriteName) {
                    USpriteMgr.Instance.SetImgSpriteAsync(curImage, USpriteMgr.AtlasPrePath + imageData.atlas, imageData.name, "", "", false);
                }

                curImage.rectTransform.sizeDelta = new Vector2(imageData.width, imageData.height);
                // Anchoring at the text's pivot matches the local vertex space the anchored
                // positions were computed in.
                curImage.rectTransform.anchorMax = rectTransform.pivot;
                curImage.rectTransform.anchorMin = rectTransform.pivot;
                curImage.rectTransform.anchoredPosition = imageData.anchoredPosition;
                curImage.gameObject.SetActive(true);
            }

            // Hides pooled images left over from text with more pictures.
            for (int idx = imageDatas.Count; idx < imageCache.Count; idx++) {
                if (imageCache[idx]) {
                    imageCache[idx].gameObject.SetActive(false);
                }
            }

            isUpdatePic = false;
        }
    }

    #region IPointerClickHandler implementation

    public virtual void OnPointerClick(PointerEventData eventData) {
        Debug.Log("OnPointerClick~~~~");

        Vector2 lp;
        // Converts the click into the same local space as the vertex positions behind the click
        // rectangles.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out lp);
        TextLinkData linkData = null;
        bool isClickLink = false;
        for (int idx = 0; idx < linkList.Count; idx++) {
            linkData = linkList[idx];
            for (int j = 0; j < linkData.clickAreaList.Count; j++) {
                if (linkData.clickAreaList[j].Contains(lp)) {
                    isClickLink = true;
                    break;
                }
            }
            if (isClickLink) {
                if (onLinkClick != null) {
                    // The first link whose rectangle holds the point wins, and its name rather
                    // than its param is passed on.
                    onLinkClick(linkData.name);
                }
                break;
            }
        }
    }

    #endregion
}

public class TextPicData {
    public string atlas;
    public string name;
    public float height;
    public float width;
    public Vector2 anchoredPosition;

    /// <summary>
    /// wh is a ratio of the height, so a height of 30 with wh 1.5 gives a width of 45.
    /// </summary>
    public TextPicData(string atlas, string name, float height, float wh) {
        this.atlas = atlas;
        this.name = name;
        this.height = height;
        width = height * wh;
    }
}

public class TextLinkData {
    /// <summary>
    /// Vertex indices into the text mesh, endIndex inclusive in the calculation but excluded by the
    /// rectangle loop.
    /// </summary>
    public int startIndex;
    public int endIndex;
    public string name;
    public string param;
    public List<Rect> clickAreaList = new List<Rect>();
}
