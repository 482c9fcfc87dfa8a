/*
 * Two value structs pair a download URL with the RawImage that shows the result; the second adds a
 * pass-through string and a reset flag. Copies hold the same RawImage reference, so they still
 * target one UI element.
 */
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;
using Zero.Game;
using Zero.Utils;
using Zero.Game.Effect;
using MELRAVO.Game.Base;
using Zero.UI;
using Zero.ZeroEngine.Base;

namespace Zero.Utils
{    
    /// <summary>
    /// 下载引用类
    /// </summary>
    public struct ImageDownloadTask
    {
        public string downloadUrl;      //下载地址
        public RawImage ownerUI;        //所引用的ui
    }

    /// <summary>
    /// 下载引用类(可指定TEXTURE的类型，需要解码的图片使用)
    /// </summary>
    public struct TextureDownloadTask
    {
        public string downloadUrl;      //下载地址
        public RawImage ownerUI;        //所引用的ui
        public string extParam;          //透传参数，以便进一步区分displayResource请求进行不同的处理
        public bool resetUI;            //当新加载的texture应用到ownerUI的时候，是否要重置RawImage的显示内容（目前用于GIF下载显示）
    }
}
