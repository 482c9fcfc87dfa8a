using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Zero.ZeroEngine.ConstEngine;

namespace Base.Utils
{
    /// <summary>
    /// String helpers for Lua and the UI: checks on names and numbers, the config value formats
    /// (lists "1,2,3", rows "1,2;3,4", layers "1,2;3,4|5,6", ranges "10-20"), and the chat colour
    /// codes (#Y, #G, #R, #B, #P, #n, #r) turned into rich text.
    /// </summary>
    public class StringUtil
    {
        private const string CODE_MATCH = @"#(\w)";
        private const string INT_MATCH = @"-?\d+";
        private const string SYMBOLS_NOT_NORMAL = "~#$%^&*()=@";

        public static bool isEmpty(string str)
        {
            return string.IsNullOrEmpty(str) || str.Trim().Length == 0;
        }

        public static bool isEquals(string str1, string str2)
        {
            return string.Equals(str1, str2, StringComparison.Ordinal);
        }

        /// <summary>
        /// The amount with thousands separators: 1234567 gives "1,234,567".
        /// </summary>
        public static string formatCurrency(int money)
        {
            return money.ToString("N0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A number written as digits, with thousands separators put into its whole part:
        /// "-1234567.5" gives "-1,234,567.5". Other text comes back as it is.
        /// </summary>
        public static string formatNumStr(string str)
        {
            if (str == null)
            {
                return "";
            }
            Match m = Regex.Match(str, @"^([-+]?)(\d+)(\.\d+)?$");
            if (!m.Success)
            {
                return str;
            }
            string digits = m.Groups[2].Value;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < digits.Length; i++)
            {
                if (i > 0 && (digits.Length - i) % 3 == 0)
                {
                    sb.Append(',');
                }
                sb.Append(digits[i]);
            }
            return m.Groups[1].Value + sb + m.Groups[3].Value;
        }

        /// <summary>
        /// Whether the characters from start up to (not including) end are all digits; false for
        /// an empty or out-of-range span.
        /// </summary>
        public static bool IsNumber(string s, int start, int end)
        {
            if (s == null || start < 0 || end > s.Length || start >= end)
            {
                return false;
            }
            for (int i = start; i < end; i++)
            {
                if (s[i] < '0' || s[i] > '9')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The path or file name without its extension: "a/b.c/d.png" gives "a/b.c/d".
        /// </summary>
        public static string GetNoSuffixString(string s)
        {
            if (s == null)
            {
                return "";
            }
            int dot = s.LastIndexOf('.');
            int slash = Math.Max(s.LastIndexOf('/'), s.LastIndexOf('\\'));
            return dot > slash ? s.Substring(0, dot) : s;
        }

        /// <summary>
        /// Whether the text is a number: an optional sign, digits and optional decimals.
        /// </summary>
        public static bool isNum(string str)
        {
            return str != null && Regex.IsMatch(str, @"^[-+]?\d+(\.\d+)?$");
        }

        /// <summary>
        /// The parts between the separators, empty ones left out.
        /// </summary>
        public static string[] GetValueListFromString(string name, char splitor)
        {
            if (name == null)
            {
                return new string[0];
            }
            return name.Split(new char[] { splitor }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The parts between occurrences of the separator text, empty ones left out.
        /// </summary>
        public static string[] SplitVoString(string str, string pattern)
        {
            if (str == null)
            {
                return new string[0];
            }
            if (string.IsNullOrEmpty(pattern))
            {
                return new string[] { str };
            }
            return str.Split(new string[] { pattern }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// A config text value: trimmed, without one pair of surrounding quotes; "" for null.
        /// </summary>
        public static string GetValueString(string s)
        {
            if (s == null)
            {
                return "";
            }
            s = s.Trim();
            if (s.Length >= 2 && (s[0] == '"' || s[0] == '\'') && s[s.Length - 1] == s[0])
            {
                s = s.Substring(1, s.Length - 2);
            }
            return s;
        }

        /// <summary>
        /// The first whole number in a config value ("12", " 12 ", "x12"), 0 when there is none.
        /// </summary>
        public static int GetValueInt(string s)
        {
            if (s == null)
            {
                return 0;
            }
            Match m = Regex.Match(s, INT_MATCH);
            int v;
            return m.Success && int.TryParse(m.Value, out v) ? v : 0;
        }

        /// <summary>
        /// Every number of a list of numbers and ranges: "1-3,5" gives 1, 2, 3, 5.
        /// </summary>
        public static List<int> GetAttrListRange(string str)
        {
            List<int> list = new List<int>();
            foreach (string part in GetValueListFromString(str, ','))
            {
                int min, max;
                GetAttrRange(part, out min, out max);
                for (int i = min; i <= max; i++)
                {
                    list.Add(i);
                }
            }
            return list;
        }

        /// <summary>
        /// The bounds of a range "min-max" (or a single number) as { min, max }.
        /// </summary>
        public static int[] GetAttrRange(string str)
        {
            int min, max;
            GetAttrRange(str, out min, out max);
            return new int[] { min, max };
        }

        /// <summary>
        /// The bounds of a range "min-max"; a single number is both bounds, and text without a
        /// number gives 0 and 0.
        /// </summary>
        public static void GetAttrRange(string str, out int minNumber, out int maxNumber)
        {
            minNumber = maxNumber = 0;
            if (str == null)
            {
                return;
            }
            Match m = Regex.Match(str, @"^\s*(-?\d+)\s*(?:-\s*(-?\d+))?\s*$");
            if (!m.Success)
            {
                return;
            }
            minNumber = int.Parse(m.Groups[1].Value);
            maxNumber = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : minNumber;
            if (maxNumber < minNumber)
            {
                int t = minNumber;
                minNumber = maxNumber;
                maxNumber = t;
            }
        }

        /// <summary>
        /// Whether a config field holds a value: not empty and not one of the "none" marks "0",
        /// "-1" and "null".
        /// </summary>
        public static bool IsValidConfigParam(string s)
        {
            if (isEmpty(s))
            {
                return false;
            }
            s = s.Trim();
            return s != "0" && s != "-1" && s != "null";
        }

        /// <summary>
        /// A cost "itemId:count" (or "itemId,count") as its two parts.
        /// </summary>
        public static string[] GetValueCost(string s)
        {
            if (!IsValidConfigParam(s))
            {
                return new string[0];
            }
            return s.Trim().Split(new char[] { ':', ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The monster ids of a list "id|id|id" (commas are taken too).
        /// </summary>
        public static string[] GetMonsterList(string str)
        {
            if (!IsValidConfigParam(str))
            {
                return new string[0];
            }
            return str.Split(new char[] { '|', ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// An array written "[1,2,3]" (the brackets may be left out).
        /// </summary>
        public static int[] GetArrayStringToInt(string s)
        {
            if (s == null)
            {
                return new int[0];
            }
            return GetStringToInt(s.Trim().TrimStart('[').TrimEnd(']'));
        }

        /// <summary>
        /// Rows "1,2;3,4" as { {1,2}, {3,4} }.
        /// </summary>
        public static int[][] Get2DArrayStringToInt(string src)
        {
            string[] rows = GetValueListFromString(src, ';');
            int[][] r = new int[rows.Length][];
            for (int i = 0; i < rows.Length; i++)
            {
                r[i] = GetStringToInt(rows[i]);
            }
            return r;
        }

        /// <summary>
        /// Rows written as arrays "[1,2],[3,4]" (or "[[1,2],[3,4]]") as { {1,2}, {3,4} }.
        /// </summary>
        public static int[][] Get2DArrayStringToInt2(string src)
        {
            if (src == null)
            {
                return new int[0][];
            }
            MatchCollection rows = Regex.Matches(src, @"\[([^\[\]]*)\]");
            int[][] r = new int[rows.Count][];
            for (int i = 0; i < rows.Count; i++)
            {
                r[i] = GetStringToInt(rows[i].Groups[1].Value);
            }
            return r;
        }

        /// <summary>
        /// Layers of rows "1,2;3,4|5,6" as { { {1,2}, {3,4} }, { {5,6} } }.
        /// </summary>
        public static int[][][] Get3DArrayStringToInt(string src)
        {
            string[] layers = GetValueListFromString(src, '|');
            int[][][] r = new int[layers.Length][][];
            for (int i = 0; i < layers.Length; i++)
            {
                r[i] = Get2DArrayStringToInt(layers[i]);
            }
            return r;
        }

        /// <summary>
        /// Every whole number in the text, whatever separates them: "a1_b-2 3" gives 1, -2, 3.
        /// </summary>
        public static int[] GetStringToIntEx(string s)
        {
            if (s == null)
            {
                return new int[0];
            }
            MatchCollection ms = Regex.Matches(s, INT_MATCH);
            List<int> r = new List<int>();
            foreach (Match m in ms)
            {
                int v;
                if (int.TryParse(m.Value, out v))
                {
                    r.Add(v);
                }
            }
            return r.ToArray();
        }

        /// <summary>
        /// A list "1,2,3"; an entry that is not a number counts as 0.
        /// </summary>
        public static int[] GetStringToInt(string ss)
        {
            string[] parts = GetValueListFromString(ss, ',');
            int[] r = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                int.TryParse(parts[i].Trim(), out r[i]);
            }
            return r;
        }

        /// <summary>
        /// A list "1,2,3" of unsigned numbers; an entry that is not one counts as 0.
        /// </summary>
        public static uint[] GetStringToUInt(string ss)
        {
            string[] parts = GetValueListFromString(ss, ',');
            uint[] r = new uint[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                uint.TryParse(parts[i].Trim(), out r[i]);
            }
            return r;
        }

        /// <summary>
        /// The shown length: a character beyond ASCII (Chinese) counts 2, others 1.
        /// </summary>
        public static int GetCharLength(string s)
        {
            if (s == null)
            {
                return 0;
            }
            int len = 0;
            foreach (char c in s)
            {
                len += c > 0x7F ? 2 : 1;
            }
            return len;
        }

        /// <summary>
        /// The content without what a UI font shows as garbage: control characters (other than
        /// line breaks and tabs), characters outside the Basic Multilingual Plane (emoji, as
        /// surrogate pairs) and the replacement character. The game's fonts are all dynamic and
        /// cover the same plane, so the font named does not change the result.
        /// </summary>
        public static string ConvertMessyContent(string fontName, string content)
        {
            if (content == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(content.Length);
            foreach (char c in content)
            {
                if (char.IsSurrogate(c) || c == '\uFFFD')
                {
                    continue;
                }
                if (char.IsControl(c) && c != '\n' && c != '\r' && c != '\t')
                {
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Whether the text is not empty and all Chinese characters.
        /// </summary>
        public static bool IsChinese(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            for (int i = 0; i < str.Length; i++)
            {
                if (!IsChinese(str, i))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsChinese(string s, int index)
        {
            return s != null && index >= 0 && index < s.Length && IsChineseChar(s[index]);
        }

        /// <summary>
        /// Whether the text is not empty and every character is Chinese or in the name white
        /// list (letters, digits and '_').
        /// </summary>
        public static bool IsChineseOrWhiteName(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            foreach (char c in str)
            {
                if (!IsChineseChar(c) && !IsWhiteNameChar(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Whether the text can be a player name: white-listed characters only (see
        /// IsChineseOrWhiteName), not all digits, and not starting with '_'.
        /// </summary>
        public static bool isLegalAndWhiteName(string str)
        {
            if (!IsChineseOrWhiteName(str))
            {
                return false;
            }
            return str[0] != '_' && !Regex.IsMatch(str, @"^\d+$");
        }

        public static bool IsStringHasChinese(string str)
        {
            if (str == null)
            {
                return false;
            }
            foreach (char c in str)
            {
                if (IsChineseChar(c))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Whether the text is not empty and all English letters.
        /// </summary>
        public static bool IsEnglish(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            for (int i = 0; i < str.Length; i++)
            {
                if (!IsEnglish(str, i))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsEnglish(string s, int index)
        {
            if (s == null || index < 0 || index >= s.Length)
            {
                return false;
            }
            char c = s[index];
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }

        /// <summary>
        /// Whether the character may be typed in names and chat: a printable character that is
        /// not one of the symbols ~#$%^&amp;*()=@.
        /// </summary>
        public static bool IsSymbolNormal(char totalByte)
        {
            if (char.IsControl(totalByte) || char.IsSurrogate(totalByte))
            {
                return false;
            }
            return SYMBOLS_NOT_NORMAL.IndexOf(totalByte) < 0;
        }

        public static bool IsSymbolNormal(string str, int index)
        {
            return str != null && index >= 0 && index < str.Length && IsSymbolNormal(str[index]);
        }

        /// <summary>
        /// Cuts the message at the character positions of arrayIndex (in ascending order), puts
        /// the pieces into arrayStr (emptied first) and returns them joined line by line.
        /// </summary>
        public static string SpliteMsgByList(string str, List<string> arrayStr, List<uint> arrayIndex)
        {
            if (str == null)
            {
                str = "";
            }
            if (arrayStr == null)
            {
                arrayStr = new List<string>();
            }
            arrayStr.Clear();
            List<int> cuts = new List<int>();
            if (arrayIndex != null)
            {
                foreach (uint i in arrayIndex)
                {
                    if (i > 0 && i < str.Length && !cuts.Contains((int)i))
                    {
                        cuts.Add((int)i);
                    }
                }
            }
            cuts.Sort();
            int start = 0;
            foreach (int cut in cuts)
            {
                arrayStr.Add(str.Substring(start, cut - start));
                start = cut;
            }
            arrayStr.Add(str.Substring(start));
            return string.Join("\n", arrayStr.ToArray());
        }

        /// <summary>
        /// Points given as { x, y, z } arrays (missing coordinates are 0).
        /// </summary>
        public static List<Vector3> SpliteByVector3List(int[][] str)
        {
            List<Vector3> list = new List<Vector3>();
            if (str == null)
            {
                return list;
            }
            foreach (int[] p in str)
            {
                if (p == null)
                {
                    continue;
                }
                list.Add(new Vector3(p.Length > 0 ? p[0] : 0, p.Length > 1 ? p[1] : 0, p.Length > 2 ? p[2] : 0));
            }
            return list;
        }

        /// <summary>
        /// Turns the chat codes into rich text: #Y, #G, #R, #B and #P open a colour (closing one
        /// still open), #n closes it, #r breaks the line; a colour still open at the end is
        /// closed. Other "#" text stays as it is.
        /// </summary>
        public static string GetFormatString(string msg)
        {
            if (string.IsNullOrEmpty(msg))
            {
                return msg;
            }
            bool open = false;
            string r = Regex.Replace(msg, CODE_MATCH, m =>
            {
                string value;
                if (!ColorConst.FaceKeyValue.TryGetValue(m.Value, out value))
                {
                    return m.Value;
                }
                if (value == ColorConst.COLOR_END)
                {
                    bool wasOpen = open;
                    open = false;
                    return wasOpen ? value : "";
                }
                if (value.StartsWith("'"))
                {
                    string tag = ColorConst.COLOR_START_PRE + value + ColorConst.COLOR_START_END;
                    string close = open ? ColorConst.COLOR_END : "";
                    open = true;
                    return close + tag;
                }
                return value;
            });
            return open ? r + ColorConst.COLOR_END : r;
        }

        public static string RegexReplace(string input, string pattern, string replacement)
        {
            if (input == null || string.IsNullOrEmpty(pattern))
            {
                return input;
            }
            return Regex.Replace(input, pattern, replacement ?? "");
        }

        /// <summary>
        /// Turns colour markup in the bracket form "[ff0000]text[-]" into rich text
        /// "&lt;color=#ff0000&gt;text&lt;/color&gt;".
        /// </summary>
        public static string ChangeColorString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            str = Regex.Replace(str, @"\[([0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?)\]", ColorConst.COLOR_START_PRE + "#$1" + ColorConst.COLOR_START_END);
            return str.Replace("[-]", ColorConst.COLOR_END);
        }

        /// <summary>
        /// Shows yellow text green: the code #Y and the yellow colour value become green.
        /// </summary>
        public static string changeY2G(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            return str.Replace("#Y", "#G").Replace(ColorConst.YELLOW, ColorConst.GREEN);
        }

        private static bool IsChineseChar(char c)
        {
            return c >= '\u4e00' && c <= '\u9fa5';
        }

        private static bool IsWhiteNameChar(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_';
        }
    }
}
