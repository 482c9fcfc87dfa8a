// Stand-in for UnityEngine.GUI (engine not available): nothing is drawn. The controls given during the
// frame's OnGUI pass are kept, with their place and text, until the next pass begins.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static readonly List<KeyValuePair<Rect, string>> labels = new List<KeyValuePair<Rect, string>>();

        public static void Label(Rect position, string text) { labels.Add(new KeyValuePair<Rect, string>(position, text)); }

        internal static void BeginPass()
        {
            labels.Clear();
            if (Event.current == null) Event.current = new Event { type = EventType.Repaint };
        }
    }
}
