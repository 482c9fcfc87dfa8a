using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Zero.UI
{
    /// <summary>
    /// Plays an animated chat face on an Image: the frames are the sprites faceKey + "0001",
    /// faceKey + "0002", ... of the face atlas, shown in a loop while the owner calls Update every
    /// frame.
    /// </summary>
    public class UIImageAnimation
    {
        private const string FACE_ATLAS_NAME = "Icon_FaceIcon";
        private const float FRAME_TIME = 0.1f;

        private Image _img;
        private List<Sprite> _frames = new List<Sprite>();
        private int _frame;
        private float _timer;

        public UIImageAnimation(Image img, string faceKey)
        {
            _img = img;
            // The frames are numbered from 1 with four digits; the first missing number ends them.
            for (int i = 1; ; i++)
            {
                Sprite spr = USpriteMgr.Instance.GetSprite(FACE_ATLAS_NAME, faceKey + i.ToString("0000"));
                if (spr == null)
                {
                    break;
                }
                _frames.Add(spr);
            }
            if (_frames.Count > 0 && _img != null)
            {
                _img.sprite = _frames[0];
            }
        }

        public void Update()
        {
            if (_img == null || _frames.Count < 2)
            {
                return;
            }
            _timer += Time.deltaTime;
            if (_timer < FRAME_TIME)
            {
                return;
            }
            // A long frame skips the faces it should have shown meanwhile.
            while (_timer >= FRAME_TIME)
            {
                _timer -= FRAME_TIME;
                _frame = (_frame + 1) % _frames.Count;
            }
            _img.sprite = _frames[_frame];
        }
    }
}
