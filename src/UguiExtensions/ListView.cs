using UnityEngine;
using UnityEngine.Events;

namespace UguiExtensions
{
    /// <summary>
    /// The list view Lua drives. The arrow events tell whether items lie hidden before (up or
    /// left) or after (bottom or right) the view, and canLock whether every item fits in the view
    /// so the list stays put; each fires when its answer changes.
    /// </summary>
    public class ListView : AbstractListView
    {
        public ScrollUnityEvent upOrLeftArrow = new ScrollUnityEvent();
        public ScrollUnityEvent bottomOrRightArrow = new ScrollUnityEvent();
        public ScrollUnityEvent canLock = new ScrollUnityEvent();

        private bool? hiddenBefore;
        private bool? hiddenAfter;
        private bool? allFit;
        private UnityAction layoutCompeletAction;

        /// <summary>
        /// ChildrenLayoutGroupComplete as one listener, for the layoutGroupComplete event of a
        /// fitter inside the items, so it can be added and removed again.
        /// </summary>
        public UnityAction LayoutCompeletAction
        {
            get { return layoutCompeletAction ?? (layoutCompeletAction = ChildrenLayoutGroupComplete); }
        }

        /// <summary>
        /// The first item in view; setting it scrolls that item to the start of the view, as far as
        /// the list goes.
        /// </summary>
        public int FirstPosition
        {
            get
            {
                float offset = ScrollOffset, end = 0f;
                for (int i = 0; i < count; i++)
                {
                    end += SizeOf(i);
                    if (end > offset) return i;
                }
                return 0;
            }
            set
            {
                if (adapter == null) return;
                float target = OffsetOf(Mathf.Clamp(value, 0, Mathf.Max(0, count - 1)));
                ScrollTo(Mathf.Max(0f, Mathf.Min(target, OffsetOf(count) - ViewSize)));
                Fill();
            }
        }

        /// <summary>
        /// An item's own layout finished (its size may have changed): measures the views in view
        /// again and lays the list out anew.
        /// </summary>
        public void ChildrenLayoutGroupComplete()
        {
            foreach (var item in shown) Measure(item.Key, item.Value);
            Fill();
        }

        public void SetBaseAdapter(BaseAdapter adapter)
        {
            SetAdapter(adapter);
        }

        /// <summary>
        /// Shows the adapter's items from the first; a BaseAdapter gets this list as its owner, so
        /// its refresh calls reach it.
        /// </summary>
        public void SetAdapter(IAdapter adapter)
        {
            BaseAdapter baseAdapter = adapter as BaseAdapter;
            if (baseAdapter != null) baseAdapter.Owner = this;
            Attach(adapter);
        }

        /// <summary>
        /// Whether RefreshAllItem goes back to the first item at once (new data) or keeps the scroll
        /// position (more of the same data).
        /// </summary>
        public void SetImmediateScrollToTop(bool immediate)
        {
            scrollToTopOnRefresh = immediate;
        }

        protected override void OnLaidOut(float length)
        {
            float offset = ScrollOffset, view = ViewSize;
            Tell(upOrLeftArrow, ref hiddenBefore, offset > 0.5f);
            Tell(bottomOrRightArrow, ref hiddenAfter, offset + view < length - 0.5f);
            Tell(canLock, ref allFit, length <= view);
        }

        private static void Tell(ScrollUnityEvent e, ref bool? last, bool now)
        {
            if (last == now) return;
            last = now;
            if (e != null) e.Invoke(now);
        }
    }
}
