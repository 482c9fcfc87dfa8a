// Replacement for TextInlineSprite's InlieSpriteText (absent plug-in source): an InlieText whose
// sprites are shown by the SpriteGraphicManager above it, which batches the sprites of all its texts
// on one SpriteGraphic and animates them. m_AnimSpriteInfor holds, for each sprite tag, the frames
// placed for it (one for a still sprite); UpdateSpriteInfor hands them to the manager again.
using System.Collections.Generic;

public class InlieSpriteText : InlieText
{
    public List<InlineSpriteInfor[]> m_AnimSpriteInfor = new List<InlineSpriteInfor[]>();

    SpriteGraphicManager manager { get { return GetComponentInParent<SpriteGraphicManager>(); } }

    protected override SpriteAsset spriteAsset
    {
        get
        {
            var m = manager;
            var g = m != null ? m.Graphic : null;
            return g != null ? g.m_spriteAsset : null;
        }
    }

    protected override void PlaceSprites(List<InlineSpriteInfor[]> sprites)
    {
        m_AnimSpriteInfor = sprites;
        UpdateSpriteInfor();
    }

    public void UpdateSpriteInfor()
    {
        var m = manager;
        if (m != null) m.UpdateSpriteInfor();
    }
}
