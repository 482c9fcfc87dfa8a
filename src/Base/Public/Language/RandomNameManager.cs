/*
 * Loads a RandomName XML asset bundle, splits its special, male and female single and double name
 * pools into arrays, and builds random names from them. LoadRandomName starts the load. The
 * callback extracts the text, parses the pools, then runs LoadComplete once and clears it.
 * getRandomName returns an empty string until the parse has set the pools for the requested
 * gender.
 */
using Zero.ZeroEngine.Base;
using System;

namespace Base.Public.Language
{
    public class RandomNameManager
    {

        private static string URL = "Zero/Xml/RandomName";
        private static string NAME = "RandomName";

        private static string[] _specialName;

        private static string[] _manSingleName;

        private static string[] _manDoubleName;

        private static string[] _womanSingleName;

        private static string[] _womanDoubleName;

        /// <summary>
        /// One layout: a special part, then a single part, then a double part, joined with no
        /// separator.
        /// </summary>
        private static string[][] laynameLayout = new string[][] {
            new string[]{"t", "s", "d"}
        };

        public static System.Action LoadComplete;
        public static void LoadRandomName()
        {
            ResManager.Instance.SimLoadAB(URL, LoadRandomNameCallback);
        }

        private static void LoadRandomNameCallback(UnityEngine.Object asset)
        {
            XLogger.Assert(asset, "SetUpCallBack asset is null");
            UnityEngine.AssetBundle assetbundle = asset as UnityEngine.AssetBundle;
            string text = assetbundle.GetMainAsset().ToString();
            // The text is already a string, so the bundle can be unloaded; false keeps objects
            // already loaded from it.
            assetbundle.Unload(false);
            OnParseRandomNameText(text);

            if (LoadComplete != null)
            {
                LoadComplete();
                LoadComplete = null;
            }
        }

        private static void OnParseRandomNameText(string text)
        {
            XMLNode data = XMLParser.Parse(text);
            // Each pool is the text of one element, split on commas; the female pools sit under
            // the women element.
            string specialstr = data.GetValue("root>0>special>0>_text");
            _specialName = specialstr.Split(new char[] { ',' });

            string manSingleStr = data.GetValue("root>0>man>0>single>0>_text");
            _manSingleName = manSingleStr.Split(new char[] { ',' });

            string manDoubleStr = data.GetValue("root>0>man>0>double>0>_text");
            _manDoubleName = manDoubleStr.Split(new char[] { ',' });

            string womanSingleStr = data.GetValue("root>0>women>0>single>0>_text");
            _womanSingleName = womanSingleStr.Split(new char[] { ',' });

            string womanDoubleStr = data.GetValue("root>0>women>0>double>0>_text");
            _womanDoubleName = womanDoubleStr.Split(new char[] { ',' });
        }

        public static string getRandomName(bool isMan)
        {
            string[] singleList;
            string[] doubleList;
            if (!isMan)
            {
                singleList = _womanSingleName;
                doubleList = _womanDoubleName;
            }
            else
            {
                singleList = _manSingleName;
                doubleList = _manDoubleName;
            }

            // All five arrays are set by one parse with _specialName first, so a non-null gender
            // pair means the special pool is set too.
            if (singleList != null && doubleList != null)
            {
                System.Random rand = new System.Random();
                string[] selected = laynameLayout[0];
                string name = "";
                foreach (string key in selected)
                {
                    switch (key)
                    {
                        case "s":
                            // The upper bound of Next is exclusive, so the index is always within
                            // the array.
                            name += singleList[rand.Next(0, singleList.Length)];
                            break;
                        case "d":
                            name += doubleList[rand.Next(0, doubleList.Length)];
                            break;
                        case "t":
                            name += _specialName[rand.Next(0, _specialName.Length)];
                            break;
                    }
                }
                return name;
            }
            return "";
        }
    }
}
