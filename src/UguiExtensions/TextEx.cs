using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UguiExtensions
{
    /// <summary>
    /// A text with clickable links: <a href=URL>label</a> shows only the label, and a click on any
    /// character of it sends URL through onUrlClick.
    /// </summary>
    public class TextEx : Text, IPointerClickHandler
    {
        [Serializable]
        public class UrlClickEvent : UnityEvent<string> { }

        public UrlClickEvent onUrlClick = new UrlClickEvent();

        private static readonly Regex urlRegex = new Regex(@"<a href=([^>\s]+)>(.*?)</a>", RegexOptions.Singleline);

        // One region per link character: its quad's four vertices start at verticeIndex.
        private readonly List<UrlRegion> urlRegions = new List<UrlRegion>();

        public override string text
        {
            get { return base.text; }
            set { base.text = ReplaceUrl(value); }
        }

        /// <summary>
        /// Takes the link tags out and records which characters of what is left belong to which
        /// url, at four vertices a character.
        /// </summary>
        private string ReplaceUrl(string str)
        {
            urlRegions.Clear();
            if (string.IsNullOrEmpty(str)) return str;
            StringBuilder sb = new StringBuilder();
            int start = 0;
            int urlIndex = 0;
            foreach (Match match in urlRegex.Matches(str))
            {
                sb.Append(str, start, match.Index - start);
                string label = match.Groups[2].Value;
                for (int i = 0; i < label.Length; i++)
                {
                    UrlRegion region = new UrlRegion();
                    region.url = match.Groups[1].Value;
                    region.urlIndex = urlIndex;
                    region.verticeIndex = (sb.Length + i) * 4;
                    urlRegions.Add(region);
                }
                sb.Append(label);
                urlIndex++;
                start = match.Index + match.Length;
            }
            sb.Append(str, start, str.Length - start);
            return sb.ToString();
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            base.OnPopulateMesh(toFill);
            UIVertex vert = new UIVertex();
            for (int idx = 0; idx < urlRegions.Count; idx++)
            {
                UrlRegion region = urlRegions[idx];
                // A character cut off by the rect has no quad, and so no area to click.
                region.bottomLeft = region.topRight = new Vector2(float.NaN, float.NaN);
                if (region.verticeIndex + 3 < toFill.currentVertCount)
                {
                    toFill.PopulateUIVertex(ref vert, region.verticeIndex);
                    region.bottomLeft = region.topRight = vert.position;
                    for (int i = 1; i < 4; i++)
                    {
                        toFill.PopulateUIVertex(ref vert, region.verticeIndex + i);
                        region.bottomLeft = new Vector2(Mathf.Min(region.bottomLeft.x, vert.position.x), Mathf.Min(region.bottomLeft.y, vert.position.y));
                        region.topRight = new Vector2(Mathf.Max(region.topRight.x, vert.position.x), Mathf.Max(region.topRight.y, vert.position.y));
                    }
                }
                urlRegions[idx] = region;
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Vector2 lp;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out lp);
            foreach (UrlRegion region in urlRegions)
            {
                if (lp.x >= region.bottomLeft.x && lp.x <= region.topRight.x && lp.y >= region.bottomLeft.y && lp.y <= region.topRight.y)
                {
                    onUrlClick.Invoke(region.url);
                    return;
                }
            }
        }
    }
}
