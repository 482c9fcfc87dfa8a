using UnityEngine.UI;

namespace UguiExtensions
{
    /// <summary>
    /// A text whose masking Lua can turn off: with Maskable false a parent Mask leaves it
    /// alone, so it shows outside the masked area (e.g. a badge over the edge of a scroll view).
    /// </summary>
    public class NmText : Text
    {
        public bool Maskable
        {
            get { return maskable; }
            set { maskable = value; }
        }
    }
}
