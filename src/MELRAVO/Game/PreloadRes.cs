/*
 * Maps each PreloadResType value to a prefab path and exposes that map through one shared instance
 * created when the class initialises. Preload passes every mapped path to the Lua-side
 * multi-resource loader and calls done when that loader reports back. GetRes later loads one path
 * synchronously and, for a GameObject, returns a component instead of the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MELRAVO.Game
{
    public enum PreloadResType
    {
        Player,
        Food,
        Bubble,
        JoyStick,
        Grass,
        Name,
    }

    public class PreloadReses
    {
        public static PreloadReses Instance = new PreloadReses();

        PreloadReses()
        {
            _resDict = new Dictionary<PreloadResType, string>();
            _resDict[PreloadResType.Player] = "Prefabs/Player/Player";
            _resDict[PreloadResType.Food] = "Prefabs/Item/Food";
            _resDict[PreloadResType.Bubble] = "Prefabs/Item/BubbleCollider";
            _resDict[PreloadResType.JoyStick] = "Prefabs/InGame/Joystick";
            _resDict[PreloadResType.Grass] = "Prefabs/Object/Grass2";
            _resDict[PreloadResType.Name] = "Prefabs/Item/UserName";
        }

        public void Preload(Action done)
        {
            string[] paths = new string[_resDict.Count];
            // Dictionary.Values has no specified order, so the order of paths means nothing; the
            // six constructor entries give six elements.
            _resDict.Values.CopyTo(paths, 0);
            LuaHelper.GetLua().LuaGetMultiRes(paths, (ra) => {
                if (done != null)
                {
                    done();
                }
            });
        }

        public UnityEngine.Object GetRes(PreloadResType type)
        {
            var res = Res.ResLoader.Instance.LoadImmediateAndUnload(_resDict[type]);
            if (res[0] is GameObject) {
                var go = res[0] as GameObject;
                // The component type comes from Utils.PreloadResType2Type for the enum value;
                // GetComponent returns null when the prefab has no such component.
                return go.GetComponent(Utils.PreloadResType2Type(type));
            }
            return res[0];
        }

        Dictionary<PreloadResType, string> _resDict;
    }
}
