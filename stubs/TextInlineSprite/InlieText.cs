// Replacement for TextInlineSprite's InlieText (absent plug-in source): a Text whose string may hold
// sprite tags <quad name=NAME size=S width=W /> and links <a href=VALUE>words</a>. The link tags are
// taken out before the text is laid out and the boxes of each link's characters are kept; a sprite
// tag keeps the room the text generator leaves for a quad (no glyph is drawn there) and the sprite
// NAME of the SpriteAsset (first frame of an animation) is placed in it on the SpriteGraphic under
// the text. A click whose point lands in a link's box raises onHrefClick with the link's value.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InlieText : Text, IPointerClickHandler
{
    [Serializable]
    public class HrefClickEvent : UnityEvent<string> { }

    class Href { public string value; public int start, end; public List<Rect> boxes = new List<Rect>(); }

    static readonly Regex linkTag = new Regex(@"<a\s+href\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))\s*>(.*?)</a>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
    static readonly Regex spriteTag = new Regex(@"<quad\b[^>]*?\bname\s*=\s*[""']?([^\s""'/>]+)[^>]*>", RegexOptions.IgnoreCase);

    HrefClickEvent m_OnHrefClick = new HrefClickEvent();
    int eventOwner;
    List<Href> hrefs = new List<Href>();

    public InlieText() { eventOwner = GetInstanceID(); }

    // A copy made by Instantiate starts with no listeners of its own (Unity copies only persistent ones).
    public HrefClickEvent onHrefClick
    {
        get
        {
            if (eventOwner != GetInstanceID()) { m_OnHrefClick = new HrefClickEvent(); eventOwner = GetInstanceID(); }
            return m_OnHrefClick;
        }
        set { eventOwner = GetInstanceID(); m_OnHrefClick = value; }
    }

    protected virtual SpriteAsset spriteAsset
    {
        get { var g = GetComponentInChildren<SpriteGraphic>(); return g != null ? g.m_spriteAsset : null; }
    }

    // Shows the first frame of each placed sprite on the SpriteGraphic under the text.
    protected virtual void PlaceSprites(List<InlineSpriteInfor[]> sprites)
    {
        var graphic = GetComponentInChildren<SpriteGraphic>();
        if (graphic == null) return;
        var shown = new List<KeyValuePair<Transform, InlineSpriteInfor>>();
        foreach (var frames in sprites) if (frames.Length > 0) shown.Add(new KeyValuePair<Transform, InlineSpriteInfor>(transform, frames[0]));
        graphic.Draw(shown);
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        toFill.Clear();
        var links = new List<Href>();
        var shownText = new StringBuilder();
        string s = text;
        int last = 0;
        foreach (Match m in linkTag.Matches(s))
        {
            shownText.Append(s, last, m.Index - last);
            var h = new Href { start = shownText.Length };
            h.value = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
            shownText.Append(m.Groups[4].Value);
            h.end = shownText.Length;
            links.Add(h);
            last = m.Index + m.Length;
        }
        shownText.Append(s, last, s.Length - last);
        string shown = shownText.ToString();

        var spriteAt = new Dictionary<int, string>();
        if (supportRichText) foreach (Match m in spriteTag.Matches(shown)) spriteAt[m.Index] = m.Groups[1].Value;

        var gen = cachedTextGenerator;
        gen.Populate(shown, GetGenerationSettings(rectTransform.rect.size));
        var verts = gen.verts;
        float unitsPerPixel = 1f / pixelsPerUnit;
        int count = verts.Count / 4 - 1;
        var quads = new Vector3[count][];
        var quad = new UIVertex[4];
        var asset = spriteAt.Count > 0 ? spriteAsset : null;
        var sprites = new List<InlineSpriteInfor[]>();
        for (int c = 0; c < count; c++)
        {
            quads[c] = new Vector3[4];
            for (int k = 0; k < 4; k++)
            {
                quad[k] = verts[c * 4 + k];
                quad[k].position = quad[k].position * unitsPerPixel;
                quads[c][k] = quad[k].position;
            }
            string spriteName;
            if (spriteAt.TryGetValue(c, out spriteName))
            {
                if (asset != null) sprites.Add(asset.Frames(spriteName, quads[c]));
                continue;
            }
            toFill.AddUIVertexQuad(quad);
        }

        // A link's boxes: its characters that take room, one box for each line they are on.
        foreach (var h in links)
        {
            for (int c = h.start; c < h.end && c < count; c++)
            {
                Vector3 tl = quads[c][0], br = quads[c][2];
                if (br.x <= tl.x) continue;
                int b = h.boxes.Count - 1;
                if (b >= 0 && Mathf.Abs(h.boxes[b].yMin - br.y) < 0.01f && tl.x >= h.boxes[b].xMin)
                {
                    var r = h.boxes[b];
                    h.boxes[b] = Rect.MinMaxRect(r.xMin, r.yMin, Mathf.Max(r.xMax, br.x), Mathf.Max(r.yMax, tl.y));
                }
                else h.boxes.Add(Rect.MinMaxRect(tl.x, br.y, br.x, tl.y));
            }
        }
        hrefs = links;
        PlaceSprites(sprites);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Vector2 p;
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out p)) return;
        foreach (var h in hrefs)
            foreach (var box in h.boxes)
                if (box.Contains(p)) { onHrefClick.Invoke(h.value); return; }
    }
}
