/*
 * Rich-text color constants, a format helper, and a lazily built table mapping short markup codes
 * to newlines, color values and the closing tag.
 */
using System.Collections.Generic;

namespace Zero.ZeroEngine.ConstEngine
{
	public class ColorConst
	{
		public const string COLOR_START_PRE = @"<color=";
		public const string COLOR_START_END = @">";
		public const string COLOR_END = @"</color>";

		/// <summary>
		/// The values include their single quotes, so COLOR_START_PRE + YELLOW + COLOR_START_END
		/// makes a complete opening tag.
		/// </summary>
		public const string WHITE = "'#FFFFFF'";
		public const string YELLOW = "'#FFFF00'";
		public const string RED = "'#FF0000'";
		public const string BLUE = "'#1E90FF'";
		public const string GREEN = "'#008800'";
		public const string PURPLE = "'#FF83FA'";

		/// <summary>
		/// 给颜色回车添加颜色
		/// </summary>
		/// <param name="_srcStr"></param>
		/// <param name="_colorStr"></param>
		/// <returns></returns>
		public static string FormateColor(string _srcStr, string _colorStr)
		{
			// _colorStr is used as the format string, so it must contain {0} where _srcStr goes.
			return string.Format(_colorStr, _srcStr);
		}

		private static Dictionary<string, string> faceKeyValue;

		public static Dictionary<string, string> FaceKeyValue
		{
			get
			{
				if(faceKeyValue == null)
				{
					// Built on first access: "#r" maps to a newline, "#n" to the closing tag, and
					// the capital-letter codes to color values.
					faceKeyValue = new Dictionary<string, string>();
					faceKeyValue["#r"] = "\n";
					faceKeyValue["#Y"] = YELLOW;
					faceKeyValue["#G"] = GREEN;
					faceKeyValue["#R"] = RED;
					faceKeyValue["#B"] = BLUE;
					faceKeyValue["#P"] = PURPLE;
					faceKeyValue["#n"] = COLOR_END;
				}
				return faceKeyValue;
			}
		}
	}
}
