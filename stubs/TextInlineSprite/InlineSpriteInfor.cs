// Replacement for TextInlineSprite's InlineSpriteInfor (absent plug-in source): one placed sprite
// frame, its quad (top-left, top-right, bottom-right, bottom-left, in the local space of its text)
// and the texture coordinates of those corners.
using UnityEngine;

public class InlineSpriteInfor
{
    public Vector3[] vertices;
    public Vector2[] uv;
}
