// Replacement for TextInlineSprite's SpriteGraphicManager (absent plug-in source): gathers the sprites
// of the InlieSpriteTexts under it onto one SpriteGraphic (its own or a child's), and plays their
// animations: every FrameTime seconds each animated sprite shows its next frame.
using System.Collections.Generic;
using UnityEngine;

public class SpriteGraphicManager : MonoBehaviour
{
    const float FrameTime = 0.1f;
    int frame;
    float elapsed;

    internal SpriteGraphic Graphic { get { return GetComponentInChildren<SpriteGraphic>(); } }

    public void UpdateSpriteInfor()
    {
        var graphic = Graphic;
        if (graphic == null) return;
        var shown = new List<KeyValuePair<Transform, InlineSpriteInfor>>();
        foreach (var text in GetComponentsInChildren<InlieSpriteText>())
        {
            if (!text.isActiveAndEnabled || text.m_AnimSpriteInfor == null) continue;
            foreach (var frames in text.m_AnimSpriteInfor)
                if (frames != null && frames.Length > 0) shown.Add(new KeyValuePair<Transform, InlineSpriteInfor>(text.transform, frames[frame % frames.Length]));
        }
        graphic.Draw(shown);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < FrameTime) return;
        int steps = (int)(elapsed / FrameTime);
        elapsed -= steps * FrameTime;
        frame += steps;
        UpdateSpriteInfor();
    }
}
