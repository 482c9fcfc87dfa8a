// Replacement for TextInlineSprite's SpriteGraphic (absent plug-in source): the UI graphic that holds
// the SpriteAsset and the sprite quads its text (InlieText) or its SpriteGraphicManager places on it;
// its mesh is those quads, its texture the asset's. Like every graphic of the engine stand-in it is
// not drawn. UpdateMaterial is public here, as in the plug-in.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteGraphic : MaskableGraphic
{
    public SpriteAsset m_spriteAsset;
    List<UIVertex> quads = new List<UIVertex>();

    public override Texture mainTexture
    {
        get { return m_spriteAsset != null && m_spriteAsset.texSource != null ? m_spriteAsset.texSource : s_WhiteTexture; }
    }

    public new void UpdateMaterial() { base.UpdateMaterial(); }

    // Takes the frames to show, each in the space of the transform it was placed in, and rebuilds the mesh.
    internal void Draw(List<KeyValuePair<Transform, InlineSpriteInfor>> sprites)
    {
        var list = new List<UIVertex>();
        foreach (var s in sprites)
            for (int i = 0; i < 4; i++)
            {
                var v = UIVertex.simpleVert;
                v.color = color;
                v.position = transform.InverseTransformPoint(s.Key.TransformPoint(s.Value.vertices[i]));
                v.uv0 = s.Value.uv[i];
                list.Add(v);
            }
        quads = list;
        if (IsActive()) UpdateGeometry();
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        var quad = new UIVertex[4];
        for (int i = 0; i + 3 < quads.Count; i += 4)
        {
            quads.CopyTo(i, quad, 0, 4);
            vh.AddUIVertexQuad(quad);
        }
    }
}
