/*
 * Loads a language file of key=value lines into a static map and formats display strings. Init
 * records the language and requests the resource; OnLoadComplete fills _langMap, which GetWord
 * reads. l and fixParam format the key text itself, replacing $$ escapes and numbered {i}
 * placeholders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Zero.ZeroEngine.Base;

namespace Base.Public
{
	using UnityEngine;

	public class Lang
	{
		private static Dictionary<string, string> _langMap = new Dictionary<string, string>();
		private static string languageType;

		public static void Init(string language = "zh_cn")
		{
			languageType = language;
			ResManager.Instance.SimLoadRes("XG/Lang/" + language, asset => { if (asset is TextAsset) OnLoadComplete((TextAsset)asset); });
		}

		private static void OnLoadComplete(TextAsset text)
		{
			string content = Encoding.GetEncoding("UTF-8").GetString(text.bytes);
			StringReader sr = new StringReader(content);
			if (sr == null && sr.Equals(String.Empty))
			{
				return;
			}

			string line;
			char[] delimiter = new char[] { '=' };
			while (true)
			{
				line = sr.ReadLine();
				if (!string.IsNullOrEmpty(line))
				{
					// Splits on the first '=' only, so values may contain '='; lines with an empty
					// key or empty value give one item and are skipped.
					string[] items = line.Split(delimiter, 2, StringSplitOptions.RemoveEmptyEntries);
					if (items.Length == 2)
					{
						string itemKey = items[0].Trim();
						// A literal backslash-n in the file becomes a newline; a repeated key
						// keeps its last value.
						string itemValue = items[1].Trim().Replace("\\n", "\n");
						_langMap[itemKey] = itemValue;
					}
				}

				if (line == null)
				{
					break;
				}
			}
			sr.Close();
			sr.Dispose();
		}

		public static string GetWord(string key)
		{
			if (!_langMap.ContainsKey(key))
			{
				// Missing keys log an error and return null, so callers must handle null.
				Debug.LogError("【严重】:语言包找不到如下的翻译：" + key);
				return null;
			}

			string value = _langMap[key];
			if (value != null)
			{
				return value;
			}
			else
			{
				Debug.LogError("【严重】:语言包找不到如下的翻译：" + key);
				return "";
			}
		}

		private static string JoinStringArray(string[] list, string joinValue)
		{
			string outputStr = "";
			for (int i = 0; i < list.Length; i++)
			{
				outputStr += list[i];
				if (i != list.Length - 1)
				{
					outputStr += joinValue;
				}
			}

			return outputStr;
		}

		public static string l(string key, string str1 = null, string str2 = null, string str3 = null, string str4 = null, string str5 = null, string str6 = null, string str7 = null, string str8 = null)
		{
			List<string> strList = null;
			// Arguments are collected only when str1 is non-empty, and empty ones are skipped,
			// which shifts later ones down: l(k, "a", "", "c") gives ["a", "c"], so {1} becomes
			// "c".
			if (str1 != null && str1.Length > 0)
			{
				strList = new List<string>();
				strList.Add(str1);

				if (str2 != null && str2.Length > 0)
				{
					strList.Add(str2);
				}

				if (str3 != null && str3.Length > 0)
				{
					strList.Add(str3);
				}

				if (str4 != null && str4.Length > 0)
				{
					strList.Add(str4);
				}

				if (str5 != null && str5.Length > 0)
				{
					strList.Add(str5);
				}

				if (str6 != null && str6.Length > 0)
				{
					strList.Add(str6);
				}

				if (str7 != null && str7.Length > 0)
				{
					strList.Add(str7);
				}

				if (str8 != null && str8.Length > 0)
				{
					strList.Add(str8);
				}
			}

			// Neither branch looks up _langMap; for zh_cn the key is returned unchanged unless it
			// holds $$ or {.
			if (languageType == "zh_cn")
			{
				if (key.IndexOf("$$") >= 0 || key.IndexOf("{") >= 0)
				{
					return fixParam(key, strList);
				}
				return key;
			}
			else
			{
				return fixParam(key, strList);
			}
		}

		public static string fixParam(string key, List<string> strList)
		{
			// E.g. "{0} won$$n" with ["x"] gives "x won" followed by a newline.
			key = key.Replace("$$n", "\n");
			key = key.Replace("$$r", "\n");
			key = key.Replace("$$t", "   ");

			if (strList != null)
			{
				for (int i = 0; i < strList.Count; i++)
				{
					key = key.Replace("{" + i + "}", strList[i]);
				}
			}

			return key;
		}
	}
}
