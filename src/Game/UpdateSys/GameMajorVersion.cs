/*
 * Turns a comma-separated version record into a GameMajorVersion and writes one back in the same
 * four-field form, keeping only the second field as the version.
 */
namespace Game.UpdateSys
{
    using System;
    using Zero.ZeroEngine.Base;

    public class GameMajorVersion : GameVersionEntry
    {
        public GameMajorVersion(object vertion) : base(vertion)
        {
        }

        public static GameMajorVersion CreateFromStr(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            char separator = ',';
            if (str.IndexOf(separator) < 0)
            {
                XLogger.Error(string.Format("非法的版本信息字符串（没有【{1}】分隔符）：{0}", str, separator));
                return null;
            }
            string[] strArray = str.Split(new char[] { separator });
            if (4 != strArray.Length)
            {
                XLogger.Error(string.Format("非法的版本信息字符串（属性数不足{1}）：{0}", str, 4));
                return null;
            }
            // For "#version,12,0,0" the split gives four fields and the version is "12"; the
            // first, third and fourth fields are not checked.
            return new GameMajorVersion(strArray[1]);
        }

        public override string ToVersionStr() => 
            $"#version,{this._version},0,0";
    }
}
