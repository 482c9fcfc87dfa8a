// Replacement for TextInlineSprite's SpriteAsset (absent plug-in source; there a ScriptableObject): the
// sprite sheet that inline sprite tags name, its texture and its sprites. A sprite tag's name is a
// sprite's name, or the stem of an animation whose frames are named stem_0, stem_1, ...
using System.Collections.Generic;
using UnityEngine;

public class SpriteAsset : Object
{
    public Texture texSource;
    public List<Sprite> listSprite = new List<Sprite>();

    internal InlineSpriteInfor[] Frames(string spriteName, Vector3[] quad)
    {
        var frames = new SortedList<int, Sprite>();
        foreach (var s in listSprite)
        {
            int n;
            if (s == null) continue;
            if (s.name == spriteName) return new[] { Place(s, quad) };
            if (s.name.StartsWith(spriteName + "_") && int.TryParse(s.name.Substring(spriteName.Length + 1), out n)) frames[n] = s;
        }
        var result = new InlineSpriteInfor[frames.Count];
        for (int i = 0; i < result.Length; i++) result[i] = Place(frames.Values[i], quad);
        return result;
    }

    InlineSpriteInfor Place(Sprite s, Vector3[] quad)
    {
        Texture tex = s.texture != null ? s.texture : texSource;
        float w = tex != null && tex.width > 0 ? tex.width : s.rect.width, h = tex != null && tex.height > 0 ? tex.height : s.rect.height;
        var r = s.rect;
        return new InlineSpriteInfor
        {
            vertices = (Vector3[])quad.Clone(),
            uv = new[] { new Vector2(r.xMin / w, r.yMax / h), new Vector2(r.xMax / w, r.yMax / h), new Vector2(r.xMax / w, r.yMin / h), new Vector2(r.xMin / w, r.yMin / h) },
        };
    }
}
