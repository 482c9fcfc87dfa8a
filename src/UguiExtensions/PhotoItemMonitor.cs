using UnityEngine;
using UnityEngine.UI;

namespace UguiExtensions
{
    /// <summary>
    /// Watches the photo (a RawImage on this object) of a list item whose picture is downloaded:
    /// it stays hidden until a texture has arrived, so an empty slot never shows as a white box,
    /// and hides again when the item's texture is cleared for reuse.
    /// </summary>
    [RequireComponent(typeof(RawImage))]
    public class PhotoItemMonitor : MonoBehaviour
    {
        private RawImage photo;

        void Awake()
        {
            photo = GetComponent<RawImage>();
            LateUpdate();
        }

        void LateUpdate()
        {
            bool loaded = photo.texture != null;
            if (photo.enabled != loaded)
                photo.enabled = loaded;
        }
    }
}
