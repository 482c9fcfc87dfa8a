/*
 * Lays out a chat message in a UI Text with inline face sprites and clickable link areas. setMsg
 * rewrites the text in stages. #r becomes a newline, #ddd codes become brace-wrapped runs of
 * spaces as wide as their sprite, <a>…</a> becomes a bracketed label, and #x codes are removed,
 * after which lines are wrapped by hand so no placeholder is split and the codes are put back. The
 * generator's vertex and character positions then place pooled Images over each placeholder and
 * transparent clickable Images over each link label. Animated faces advance only when the owner
 * calls Update, and a click passes the matching entry of the LuaTable given to setMsg to
 * onClickLink.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using LuaInterface;
using Base.Utils;
using Zero.UI.Event;
using Zero.ZeroEngine.Base;

namespace Zero.UI
{
    public class UMultiImageText
    {
        /// <summary>
        /// Callback for a clicked link: receives the LuaTable entry at the link's position in the
        /// table passed to setMsg, and the clicked hit-area GameObject.
        /// </summary>
        public delegate void VoidDelegate(LuaTable info, GameObject go);

        private const string SPACE_CHAR = " ";

        private const string COLOR_PRE_STR = "{";
        private const string COLOR_END_STR = "}";

        /// <summary>
        /// A '#' followed by exactly three digits selects a face sprite; the digits are the key
        /// looked up by OnMatchImageName.
        /// </summary>
        private const string SPACE_MATCH = @"#(\d\d\d)";
        /// <summary>
        /// A '#' followed by one word character is a color code; these are recorded, removed before
        /// wrapping and reinserted afterwards, and the #G and #n added around link labels match it
        /// too.
        /// </summary>
        private const string COLOR_MATCH = @"#(\w)";
        private const string REGEX_MATCH_LINK = @"\[.*?\]";
        /// <summary>
        /// Matches the spaces between '{' and '}', allowing newlines next to either brace; a brace
        /// pair with no spaces inside does not match.
        /// </summary>
        private const string REGEX_MATCH_OCCUPY = @"(?<={\n*) +(?=\n*})";

        private GameObject gameObject;
        private TextGenerator textGenerator;
        private Text chatTxt;

        /// <summary>
        /// The Text's preferredWidth taken right after faces are placed, before the braces are
        /// turned into spaces.
        /// </summary>
        private float txtPreferredWidth;
        /// <summary>
        /// Width of one space in the current font, measured in setMsg as width("{ }") minus
        /// width("{}").
        /// </summary>
        private float spacePixelWidth;
        /// <summary>
        /// Combined width of the two braces "{}".
        /// </summary>
        private float prefixPixelWidth;

        private static string faceAtlasName = "Icon_FaceIcon";
        private static string commonAtlasName = "Global_Common";

        private float minCharWidth = 3.0f;

        /// <summary>
        /// Face keys in the order their placeholders appear; the n-th placeholder found after
        /// wrapping gets the n-th key.
        /// </summary>
        private List<string> imageNameList = new List<string>();
        /// <summary>
        /// Animated faces of the current message; Update advances each of them.
        /// </summary>
        private List<UIImageAnimation> imageList = new List<UIImageAnimation>();
        /// <summary>
        /// Pool of face objects; inactive entries are handed out again and entries are never
        /// removed.
        /// </summary>
        private List<GameObject> imageGoList = new List<GameObject>();
        /// <summary>
        /// Pool of link hit-area objects, reused the same way.
        /// </summary>
        private List<GameObject> linkGoList = new List<GameObject>();

        /// <summary>
        /// Keys listed here are drawn from the common atlas as static sprites; any other key is
        /// looked up in the face atlas and animated.
        /// </summary>
        private Dictionary<string, string> faceKeyValue = new Dictionary<string, string>();
        /// <summary>
        /// One entry per link, keyed 0, 1, 2… in order of appearance, holding that link's hit-area
        /// objects.
        /// </summary>
        private Dictionary<int, List<GameObject>> linkList = new Dictionary<int, List<GameObject>>();
        /// <summary>
        /// Link payloads from setMsg's first argument, indexed by the number read back from a
        /// hit-area's name.
        /// </summary>
        private LuaTable[] linkData;

        /// <summary>
        /// One plus the number of #r codes in the message; multiplies the one-line height when the
        /// rect is first sized.
        /// </summary>
        private int lineFeedCount = 1;

        public VoidDelegate onClickLink;


        /// <summary>
        /// Needs a Text on the object; sets a centre anchor with a top-left pivot and turns off
        /// wrapping and best-fit, so setMsg can wrap by itself against the rect width.
        /// </summary>
        public UMultiImageText(GameObject _go)
        {
            gameObject = _go;
            chatTxt = gameObject.GetComponent<Text>();

            if (chatTxt == null)
            {
                XLogger.Error(" UMultiImageText  chatTxt is null!");
                // Without a Text nothing else is set up: the face table stays empty and
                // preferredHeight reports 0.
                return;
            }

            var rect = gameObject.GetComponent<RectTransform>();
            rect.anchorMax = new Vector2(0.5f, 0.5f);
            rect.anchorMin = new Vector2(0.5f, 0.5f);
            rect.pivot = new Vector2(0f, 1f);

            chatTxt.lineSpacing = 1.1f;
            chatTxt.horizontalOverflow = HorizontalWrapMode.Overflow;
            chatTxt.verticalOverflow = VerticalWrapMode.Overflow;
            chatTxt.alignment = TextAnchor.LowerLeft;
            chatTxt.resizeTextForBestFit = false;
            chatTxt.supportRichText = true;
            resetChatRect();
            initFaceValue();
        }

        private void initFaceValue()
        {
            faceKeyValue["901"] = "pinDao1";
            faceKeyValue["902"] = "pinDao2";
            faceKeyValue["903"] = "pinDao3";
            faceKeyValue["904"] = "pinDao4";
            faceKeyValue["905"] = "pinDao5";
            faceKeyValue["906"] = "pinDao6";
            faceKeyValue["907"] = "pinDao100";
            faceKeyValue["908"] = "yuanbaoicon";
            faceKeyValue["909"] = "yuanbao2icon";
            faceKeyValue["910"] = "bzxxSmall";
            faceKeyValue["911"] = "exp";
        }

        /// <summary>
        /// Makes the rect exactly one line tall by measuring a single character, keeping its width;
        /// setMsg uses this height as the per-line unit, so it must run before any layout.
        /// </summary>
        private void resetChatRect()
        {
            chatTxt.text = "1";
            float width = chatTxt.rectTransform.rect.width;
            float height = Mathf.Ceil(chatTxt.preferredHeight);
            chatTxt.rectTransform.sizeDelta = new Vector3(width, height);
            chatTxt.text = "";
        }

        /// <summary>
        /// Must be called by the owner each frame for animated faces to play.
        /// </summary>
        public void Update()
        {
            foreach (UIImageAnimation uiAnim in imageList)
            {
                uiAnim.Update();
            }
        }

        /// <summary>
        /// Height the Text asks for with its current content, or 0 when there is no Text.
        /// </summary>
        public float preferredHeight
        {
            get
            {
                float height = 0f;
                if (chatTxt != null)
                {
                    height = chatTxt.preferredHeight;
                }
                return height;
            }
        }

        public float preferredWidth
        {
            get
            {
                return txtPreferredWidth;
            }
        }

        /// <summary>
        /// 设置字体大小
        /// </summary>
        public int fontSize
        {
            get
            {
                return chatTxt.fontSize;
            }
            set
            {
                chatTxt.fontSize = value;
            }
        }

        public void setAlignment(TextAnchor alignment)
        {
            chatTxt.alignment = alignment;
        }

        /// <summary>
        /// Replaces the whole text color with white at the given alpha.
        /// </summary>
        public void setAlpha(float alpha)
        {
            chatTxt.color = new Color(1, 1, 1, alpha);
        }

        /// <summary>
        /// Lays out msg; args[0], when given, is cast to a LuaTable of link payloads. Each step
        /// edits chatTxt.text and repopulates the generator, and later regexes depend on the
        /// markers earlier ones leave, so the order of steps matters.
        /// </summary>
        public void setMsg(string msg, params object[] args)
        {
            LuaTable info = null;
            var length = args.Length;
            if (length >= 1)
                info = (LuaTable)args[0];

            // With no table, linkData keeps what the previous call set.
            if (info != null)
            {
                linkData = info.ToArray<LuaTable>();
            }

            lineFeedCount = 1;
            resetChatRect();
            imageNameList.Clear();
            imageList.Clear();
            linkList.Clear();
            // Deactivates every pooled object so both pools can hand them out again for this
            // message.
            hideImageAndLinkGoList();

            chatTxt.text = msg;
            textGenerator = chatTxt.cachedTextGeneratorForLayout;
            TextGenerationSettings setting = chatTxt.GetGenerationSettings(chatTxt.rectTransform.sizeDelta);

            //计算宽度
            {
                // Measure one space and the brace pair with the current font settings;
                // GetSpaceByWidth and OnMatchSpace use these, so this runs before the face codes
                // are replaced.
                float spacePixelWidth = textGenerator.GetPreferredWidth("{ }", setting);
                this.prefixPixelWidth = textGenerator.GetPreferredWidth("{}", setting);
                this.spacePixelWidth = spacePixelWidth - this.prefixPixelWidth;
            }

            string chatString = chatTxt.text;
            // Each #r becomes a newline and raises lineFeedCount, so two #r codes give a rect
            // three lines tall.
            chatString = Regex.Replace(chatString, @"#r", OnMatchLineCount);
            chatTxt.text = chatString;

            textGenerator.Populate(chatTxt.text, setting);


            float width = chatTxt.rectTransform.rect.width;
            float height = chatTxt.rectTransform.rect.height;

            int lineCount = textGenerator.lines.Count;
            int charCount = textGenerator.characters.Count;

            // Grows the one-line rect to lineFeedCount lines before the next layout.
            chatTxt.rectTransform.sizeDelta = new Vector3(width,height*lineFeedCount);
            setting = chatTxt.GetGenerationSettings(chatTxt.rectTransform.sizeDelta);
            textGenerator.Populate(chatTxt.text, setting);

            chatString = chatTxt.text;
            // Face codes become brace-wrapped space runs, or bare digits when no sprite is found;
            // link markup then becomes "#G[label]#n".
            chatString = Regex.Replace(chatString, SPACE_MATCH, OnMatchImageName);
            chatString = Regex.Replace(chatString, @"<a=?(.*?)>(.*?)</a>", OnMatchLinkKey);
            chatTxt.text = chatString;
            textGenerator.Populate(chatTxt.text, setting);

            ////需要插入的字符
            Dictionary<int, string> colorKeyList = new Dictionary<int, string>();
            // Each color code is recorded by its index in the string before stripping;
            // colorSkipKeyList counts the newlines later inserted before that index.
            Dictionary<int, int> colorSkipKeyList = new Dictionary<int, int>();
            Match match01 = Regex.Match(chatString, COLOR_MATCH);
            while (match01.Success)
            {
                colorKeyList.Add(match01.Index, match01.Value);
                colorSkipKeyList.Add(match01.Index, 0);
                match01 = match01.NextMatch();
            }
            // Strip the color codes so the width checks below see only visible characters.
            chatTxt.text = Regex.Replace(chatTxt.text, COLOR_MATCH, "");
            textGenerator.Populate(chatTxt.text, setting);
            lineCount = textGenerator.lines.Count;
            charCount = textGenerator.characters.Count;
            chatString = chatTxt.text;
            int startPos = 0;
            // Manual wrapping: measure the text from startPos up to character j and insert a
            // newline once it reaches the rect width. charCount is refreshed after each insertion,
            // so the loop also walks the added newlines.
            for (int j=0; j<charCount; j++)
            {
                string justString = chatTxt.text.Substring(startPos, j-startPos);
                chatTxt.text = justString;
                textGenerator.Populate(chatTxt.text, setting);
                float nowWidth = chatTxt.preferredWidth;
                chatTxt.text = chatString;
                textGenerator.Populate(chatTxt.text, setting);


                if (nowWidth >= width)
                {
                    nowWidth = 0;
                    lineCount++;
                    // The next line starts one character back, at the character that overflowed.
                    startPos = j-1;

                    match01 = Regex.Match(chatTxt.text, REGEX_MATCH_OCCUPY);

                    //插入相同数量的空字符(换行字符)
                    int skipNum = 0;
                    // If j falls inside a placeholder's spaces, break before its '{' so the face
                    // moves whole to the next line; skipNum shifts later match indices by the
                    // newlines already inserted.
                    while (match01.Success)
                    {
                        int index = match01.Index + skipNum;
                        if (j > index && j < index + match01.Value.Length)
                        {
                            startPos = match01.Index - COLOR_PRE_STR.Length;
                            chatTxt.text = chatTxt.text.Insert(startPos, "\n");
                            skipNum++;
                            textGenerator.Populate(chatTxt.text, setting);

                            if (colorKeyList.Count > 0)
                            {
                                List<int> keys = new List<int>(colorKeyList.Keys);
                                int cnt = 0;
                                foreach (int key in keys)
                                {
                                    // Color keys at or after the break get one more shift; cnt*2
                                    // adds back the two characters of each earlier stripped code,
                                    // because the keys are indices in the unstripped string.
                                    if ((match01.Index - COLOR_PRE_STR.Length) + cnt * 2 <= key)
                                    {
                                        colorSkipKeyList[key] = colorSkipKeyList[key] + 1;
                                    }
                                    cnt++;
                                }
                            }
                        }
                        match01 = match01.NextMatch();
                    }
                    ///兼容当一个字符过长两个行都不够时
                    bool isChange = false;
                    // Nothing was split at j; check the preceding character against each
                    // placeholder, with the end inclusive, to catch a placeholder that is itself
                    // wider than what fits.
                    if (skipNum == 0)
                    {
                        int indexChar = j - 1;

                        match01 = Regex.Match(chatTxt.text, REGEX_MATCH_OCCUPY);
                        while (match01.Success)
                        {
                            int index = match01.Index + skipNum;
                            if (indexChar > index && indexChar <= index + match01.Value.Length)
                            {
                                isChange = true;
                                startPos = match01.Index - COLOR_PRE_STR.Length;
                                break;
                            }
                            match01 = match01.NextMatch();
                        }

                        // Break before the placeholder's '{' and step past the newline; otherwise
                        // break right before the overflowing character j-1.
                        if (isChange)
                        {
                            chatTxt.text = chatTxt.text.Insert(startPos, "\n");
                            startPos++;
                        }
                        else
                        {
                            startPos = indexChar;
                            chatTxt.text = chatTxt.text.Insert(startPos, "\n");
                        }

                        if (colorKeyList.Count > 0)
                        {
                            List<int> keys = new List<int>(colorKeyList.Keys);
                            int cnt = 0;
                            int theIndex = 0;
                            foreach (int key in keys)
                            {
                                // Same shift rule as above, compared against j instead of the
                                // placeholder start.
                                theIndex = j + cnt * 2;
                                if (theIndex <= key)
                                {
                                    colorSkipKeyList[key] = colorSkipKeyList[key] + 1;
                                }
                                cnt++;
                            }
                        }

                    }
                    chatString = chatTxt.text;
                    // Resize to the current line count and lay out again so character positions
                    // match the new text.
                    chatTxt.rectTransform.sizeDelta = new Vector3(width, height*lineCount);
                    setting = chatTxt.GetGenerationSettings(chatTxt.rectTransform.sizeDelta);
                    textGenerator.Populate(chatTxt.text, setting);
                    charCount = textGenerator.characters.Count;
                }
            }


            //添加坐标颜色匹配值
            for (int j=0; j<textGenerator.characters.Count; j++)
            {
                // Put each color code back at its original index plus the newlines added before
                // it. Keys are visited in ascending order, so each reinsertion restores the two
                // characters that later keys' indices already count.
                if (colorKeyList.ContainsKey(j) && colorSkipKeyList.ContainsKey(j))
                {
                    chatTxt.text = chatTxt.text.Insert(j + colorSkipKeyList[j], colorKeyList[j]);
                    textGenerator.Populate(chatTxt.text, setting);
                }
            }

            textGenerator.Populate(chatTxt.text, setting);

             chatTxt.text =StringUtil.GetFormatString(chatTxt.text);

            textGenerator.Populate(chatTxt.text, setting);
            // Walk the placeholders in order and pair each with the next recorded face key.
            match01 = Regex.Match(chatTxt.text, REGEX_MATCH_OCCUPY);
            int imageMatchIndex = 0;
            while (match01.Success)
            {
                float charWidth = textGenerator.characters[match01.Index].charWidth;
                if (charWidth < minCharWidth)
                {
                    charWidth = minCharWidth;
                }
                if (imageMatchIndex >= imageNameList.Count)
                {
                    break;
                }
                // The generator keeps four vertices per character, so c*4+3 is the fourth vertex
                // of character c; here c is the character before the first space, the '{'.
                int idx = (match01.Index - 1) * 4 + 3;
                float minX = textGenerator.verts[idx].position.x;
                float minY = textGenerator.verts[idx].position.y;
                // Vertex of the character one past the one that follows the spaces; the face is
                // centred between the two x values, sits at the first one's y, and is converted
                // out of pixel units.
                int idx1 = (match01.Index + match01.Value.Length + 1) * 4 + 3;
                float maxX = textGenerator.verts[idx1].position.x;
                // CreateImage sets a bottom-centre pivot, so this point becomes the face's bottom
                // middle.
                CreateImage(imageNameList[imageMatchIndex],new Vector2(0.5f*(minX + maxX),minY) / chatTxt.pixelsPerUnit);
                match01 = match01.NextMatch();
                imageMatchIndex++;
            }


            txtPreferredWidth = chatTxt.preferredWidth;

            //还原字符缩进
            chatString = chatTxt.text;
            // Each brace is replaced by spaces about half the brace pair's width, so the markers
            // disappear while the placeholders keep their width.
            chatString = Regex.Replace(chatString, COLOR_PRE_STR, OnMatchSpace);
            chatString = Regex.Replace(chatString, COLOR_END_STR, OnMatchSpace); 
            chatTxt.text = chatString;
            textGenerator.Populate(chatTxt.text, setting);
            // Link labels are the bracketed runs made by OnMatchLinkKey; Singleline lets a match
            // span an inserted newline, and the i-th bracket match is paired with link i.
            match01 = Regex.Match(chatTxt.text, REGEX_MATCH_LINK, RegexOptions.Singleline);

            //创建点击链接
            IList<UILineInfo> lines = textGenerator.lines;
            {
                int i = 0;
                // Stops after linkList.Count matches, one per link markup in the message.
                while (match01.Success && i<linkList.Count)
                {
                    List<int> keys = new List<int>(linkList.Keys);

                    if (!string.IsNullOrEmpty(match01.Value)){

                        Match patternMatch = Regex.Match(match01.Value, "\n");
                        int index = -1;
                        while (patternMatch.Success)
                        {
                            index = patternMatch.Index;
                            patternMatch = patternMatch.NextMatch();
                        }

                        // With no newline in the label, one range covers it, e.g. "[abc]" at index
                        // 10 gives 10..14; otherwise it splits at the last newline, so
                        // "[abc\ndef]" at 10 gives 10..14 and 15..18.
                        if (index == -1)
                        {
                            CreateClickChaining(lines, keys, i, match01.Index, match01.Index + match01.Value.Length - 1);
                            
                        }
                        else
                        {
                            CreateClickChaining(lines, keys, i, match01.Index, match01.Index + index);
                            CreateClickChaining(lines, keys, i, match01.Index + index + 1, match01.Index + match01.Value.Length - 1);
                        }
                    }

                    match01 = match01.NextMatch();
                    i++;
                }
            }
        }

        private string OnMatchLineCount(Match match)
        {
            lineFeedCount++;
            return "\n";
        }

        /// <summary>
        /// 表情文本格式为#keyid,keyid为三位数字
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        private string OnMatchImageName(Match match)
        {
            // Keys in faceKeyValue come from the common atlas; any other key uses the face-atlas
            // sprite named key + "0001".
            string key = match.Groups[1].Value;
            Sprite spr = null;
            if (faceKeyValue.ContainsKey(key))
            {
                spr = USpriteMgr.Instance.GetSprite(commonAtlasName, faceKeyValue[key]);
            }
            else
            {
                spr = USpriteMgr.Instance.GetSprite(faceAtlasName, key + "0001");
            }

            // The key is recorded only when a sprite exists, which keeps imageNameList aligned
            // with the placeholders actually inserted.
            if (spr != null)
            {
                imageNameList.Add(key);
                return GetSpaceByWidth(spr.rect.width);
            }
            // Without a sprite the '#' is dropped and the three digits stay as plain text.
            return match.Groups[1].Value;
        }

        /// <summary>
        /// Takes a pooled object, parents it to the text and sets a bottom-centre pivot before
        /// moving it to pos.
        /// </summary>
        private void CreateImage(string name, Vector2 pos)
        {
            GameObject go = GetImageGo();
            go.name = "img" + name;//实例化表情时，表情名前加个img再实例化第二个时就不会重名

            RectTransform trans = go.GetComponent<RectTransform>();
            trans.SetParent(this.gameObject.transform, false);
            trans.pivot = new Vector2(0.5f, 0);
            var tImg = go.GetComponent<Image>();
            
            if (faceKeyValue.ContainsKey(name))//原来显示的表情，不需要动画
            {
                USpriteMgr.Instance.SetImageSprite(commonAtlasName, faceKeyValue[name], tImg, "", "neik2");
            }
            else
            {
                UIImageAnimation anim = new UIImageAnimation(tImg, name);//显示动画表情，只需要动画，关键语句，动态实例表情
                imageList.Add(anim);//多个表情文字实例化的时候都添加进一个列表，用于统一播放表情动画
            }

            tImg.SetNativeSize();
            trans.localPosition = pos;
        }
        /// <summary>
        /// 获取占位的空格
        /// </summary>
        private string GetSpaceByWidth(float spriteWidth)
        {
            // Scales the width by pixelsPerUnit (w − w·(1−p) = w·p). Example: sprite 30, space 5,
            // braces 8, p 1 gives 6 spaces for 30, minus the braces leaves 22, so ceil(22/5) = 5
            // spaces inside "{ }". Returns "" when the first count is not positive.
            spriteWidth -= spriteWidth*(1-this.chatTxt.pixelsPerUnit);
            int spaceCount = Mathf.CeilToInt(spriteWidth / spacePixelWidth);
            if (spaceCount > 0)
            {
                float otherWidth = spaceCount * spacePixelWidth - prefixPixelWidth;
                spaceCount = Mathf.CeilToInt(otherWidth / spacePixelWidth);
                string spaceStr = COLOR_PRE_STR;
                for (int i = 0; i < spaceCount; i++)
                {
                    spaceStr += " ";
                }
                spaceStr += COLOR_END_STR;
                return spaceStr;
            }
            return "";
        }

        private string OnMatchSpace(Match match)
        {
            // Spaces replacing one brace: half the brace-pair width over the space width scaled by
            // pixelsPerUnit; braces 8, space 5 and p 1 give ceil(0.8) = 1.
            int spaceCount = Mathf.CeilToInt(this.prefixPixelWidth / 2 / (spacePixelWidth / this.chatTxt.pixelsPerUnit));
            if (spaceCount > 0)
            {
                string spaceStr = "";
                for (int i = 0; i < spaceCount; i++)
                {
                    spaceStr += " ";
                }
                return spaceStr;
            }
            return "";
        }

        private string OnMatchLinkKey(Match match)
        {
            linkList.Add(linkList.Count, new List<GameObject>());
            // The label goes between brackets for the later REGEX_MATCH_LINK search, and the #G
            // and #n around it are picked up as color codes.
            return "#G["+match.Groups[2].Value+"]#n";
        }

        /// <summary>
        /// Creates one transparent clickable Image per text line from startPos to endPos. The first
        /// line starts at the start character's cursor, and each later one starts at x 0 one line
        /// lower. Widths run to the text's preferred width, trimmed after the end character on the
        /// last line.
        /// </summary>
        private void CreateClickChaining(IList<UILineInfo> lines, List<int> lineKeys, int linkIndex, int startPos, int endPos)
        {
            int startLine = GetLineIndex(lines, startPos);
            int endLine = GetLineIndex(lines, endPos);

            Vector2 startPoint = textGenerator.characters[startPos].cursorPos / chatTxt.pixelsPerUnit;
            Vector2 endPoint = textGenerator.characters[endPos].cursorPos / chatTxt.pixelsPerUnit;
            float charWidth = textGenerator.characters[startPos].charWidth;
            if (charWidth<3.0f)
            {
                charWidth = 3.0f;
            }
            for (int i=startLine;i<=endLine;i++)
            {
                GameObject go = GetLinkGo();
                RectTransform trans = go.GetComponent<RectTransform>();
                trans.SetParent(this.gameObject.transform, false);

                Image rImg = go.GetComponent<Image>();
                // The name carries the link index; OnClickImg reads it back after the
                // five-character "link_" prefix.
                rImg.name = "link_" + linkIndex;
                linkList[lineKeys[linkIndex]].Add(rImg.gameObject);
                // Fully transparent, so it only catches clicks.
                rImg.color = new Color(0, 0, 0, 0);
                rImg.rectTransform.SetParent(this.gameObject.transform, false);
                rImg.rectTransform.pivot = new Vector2(0, 1);
                float width = chatTxt.preferredWidth;
                if (i==startLine)
                {
                    width -= startPoint.x;
                }
                if (i == endLine)
                {
                    width -= chatTxt.preferredWidth - endPoint.x - textGenerator.characters[endPos].charWidth;
                }

                // Extra height above the line: it is added to the line height for the size and
                // subtracted from the top edge for the position.
                float tHeight = (chatTxt.fontSize - lines[i].height) / (charWidth*chatTxt.pixelsPerUnit);

                float offsetY = startPoint.y - tHeight;
                rImg.rectTransform.sizeDelta = new Vector2(width, tHeight+lines[i].height);
                trans.localPosition = new Vector2(startPoint.x, offsetY);

                UEventListener listener = UEventListener.Get(rImg.gameObject);
                listener.onClick = OnClickImg;
                startPoint = new Vector2(0, startPoint.y - lines[i].height / chatTxt.pixelsPerUnit);
            }

        }

        /// <summary>
        /// Returns the line whose start index is ≤ charIndex and below the next line's start. Past
        /// the last start it returns the last line, and with no lines it returns 0; with lines
        /// starting at 0, 10 and 22, index 15 gives 1 and index 30 gives 2.
        /// </summary>
        private int GetLineIndex(IList<UILineInfo> lines, int charIndex)
        {
            if (lines.Count==0)
            {
                return 0;
            }
            for (int i=0; i<lines.Count-1; i++)
            {
                if (charIndex >= lines[i].startCharIdx && charIndex < lines[i+1].startCharIdx)
                {
                    return i;
                }
            }
            return lines.Count - 1;
        }

        private void OnClickImg(GameObject go)
        {
            // "link_3" parses to 3; an index past linkData's end is logged as index+1 and the
            // click is ignored.
            int index = int.Parse(go.name.Substring(5));
            if (onClickLink!=null && linkData!=null)
            {
                if (index>=linkData.Length)
                {
                    XLogger.Error(" UMultiImageText  linkData is null!-------------- " + (index + 1));
                    return;
                }
                onClickLink(linkData[index], go);
            }
            else
            {
                XLogger.Error(" UMultiImageText  LinkCallBack or linkData is null!");
            }
        }

        /// <summary>
        /// Reuses the first inactive pooled object; otherwise it creates one with a RectTransform
        /// and an Image and adds it to the pool, as the empty-pool branch also does.
        /// </summary>
        private GameObject GetImageGo()
        {
            int count = imageGoList.Count;
            GameObject go = null;
            if (count == 0)
            {
                go =new  GameObject();
                go.AddComponent<RectTransform>();
                go.AddComponent<Image>();
                imageGoList.Add(go);
                return go;
            }
            else
            {
                go = GetCanUseImageGo();
                if (go==null)
                {
                    go = new GameObject();
                    go.AddComponent<RectTransform>();
                    go.AddComponent<Image>();
                    imageGoList.Add(go);
                    return go;
                }
                else
                {
                    go.SetActive(true);
                    return go;
                }
            }
            
        }

        private GameObject GetCanUseImageGo()
        {
            int count = imageGoList.Count;
            for (int i=0;i<count;i++)
            {
                if (!imageGoList [i].activeSelf)
                {
                    return imageGoList [i];
                }
            }
            return null;
        }

        /// <summary>
        /// Same pooling as GetImageGo, over the link pool.
        /// </summary>
        private GameObject GetLinkGo()
        {
            int count = linkGoList.Count;
            GameObject go = null;
            if (count == 0)
            {
                go =new  GameObject();
                go.AddComponent<RectTransform>();
                go.AddComponent<Image>();
                linkGoList.Add(go);
                return go;
            }
            else
            {
                go = GetCanUseLinkGo();
                if (go==null)
                {
                    go = new GameObject();
                    go.AddComponent<RectTransform>();
                    go.AddComponent<Image>();
                    linkGoList.Add(go);
                    return go;
                }
                else
                {
                    go.SetActive(true);
                    return go;
                }
            }
            
        }

        private GameObject GetCanUseLinkGo()
        {
            int count = linkGoList.Count;
            for (int i=0;i<count;i++)
            {
                if (!linkGoList [i].activeSelf)
                {
                    return linkGoList [i];
                }
            }
            return null;
        }

        private void hideImageAndLinkGoList()
        {
            int count = imageGoList.Count;
            for (int i=0;i<count;i++)
            {
                imageGoList [i].SetActive (false);
            }
            count = linkGoList.Count;
            for (int j = 0; j < count; j++)
            {
                linkGoList [j].SetActive (false);
            }
        }
    }
}
