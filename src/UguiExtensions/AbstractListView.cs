using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UguiExtensions
{
    /// <summary>
    /// A list of an adapter's items on the ScrollRect of its object, vertical when the ScrollRect
    /// scrolls vertically, else horizontal, starting at the top (or left) edge of the content. Views
    /// are made only for the items in view: a view scrolled out of view is hidden and kept by its
    /// view type, and the next item of that type to come into view reuses it (the adapter's
    /// ProcessView fills it), so a long list costs only a screenful of views. Each item is as long
    /// as its view measured when it was last filled; items not shown yet count as long as the first
    /// view measured.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public abstract class AbstractListView : UIBehaviour
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped,
            // Elastic while the items are longer than the view, clamped (no movement) while they fit.
            ClampedForDistance,
        }

        [Serializable]
        public class ScrollUnityEvent : UnityEvent<bool> { }

        public MovementType movementType = MovementType.ClampedForDistance;

        protected ScrollRect scrollRect;
        protected IAdapter adapter;
        protected int count;
        // Whether RefreshAllItem goes back to the first item.
        protected bool scrollToTopOnRefresh;
        // The views in view, by position.
        protected readonly Dictionary<int, IItemView> shown = new Dictionary<int, IItemView>();
        // The view type each shown position was shown as, the pool its view goes back to.
        private readonly Dictionary<int, int> shownTypes = new Dictionary<int, int>();
        private readonly Dictionary<int, Stack<IItemView>> recycled = new Dictionary<int, Stack<IItemView>>();
        private readonly List<float> sizes = new List<float>();
        private float typicalSize = -1f;

        protected override void Awake()
        {
            base.Awake();
            scrollRect = GetComponent<ScrollRect>();
            scrollRect.onValueChanged.AddListener(position => Fill());
        }

        /// <summary>
        /// Counts the items again and fills the views in view anew.
        /// </summary>
        public void RefreshAllItem()
        {
            if (adapter == null) return;
            foreach (int position in new List<int>(shown.Keys)) Recycle(position);
            count = Mathf.Max(0, adapter.GetCount());
            sizes.Clear();
            for (int i = 0; i < count; i++) sizes.Add(-1f);
            if (scrollToTopOnRefresh) ScrollTo(0f);
            Fill();
        }

        /// <summary>
        /// Fills the views in view again, with the same count.
        /// </summary>
        public void RefreshCurrentItem()
        {
            if (adapter == null) return;
            foreach (KeyValuePair<int, IItemView> item in new List<KeyValuePair<int, IItemView>>(shown))
            {
                adapter.ProcessView(item.Key, item.Value, this);
                Measure(item.Key, item.Value);
            }
            Fill();
        }

        /// <summary>
        /// Takes the adapter's items, from the first. The views of the former adapter are
        /// destroyed; the adapter's preloaded views wait for reuse.
        /// </summary>
        protected void Attach(IAdapter newAdapter)
        {
            foreach (int position in new List<int>(shown.Keys)) Recycle(position);
            foreach (Stack<IItemView> pool in recycled.Values)
                foreach (IItemView view in pool) Destroy(view.ItemRectTransform.gameObject);
            recycled.Clear();
            typicalSize = -1f;
            adapter = newAdapter;
            count = 0;
            if (adapter == null) return;
            List<IItemView> preloaded = adapter.PreloadItem(this);
            if (preloaded != null)
            {
                foreach (IItemView view in preloaded)
                {
                    if (view == null || view.ItemRectTransform == null) continue;
                    view.ItemRectTransform.SetParent(content, false);
                    view.ItemRectTransform.gameObject.SetActive(false);
                    Pool(view.ViewType).Push(view);
                }
            }
            AnchorContent();
            ScrollTo(0f);
            RefreshAllItem();
        }

        // The content at the list's start edge, across the whole view.
        private void AnchorContent()
        {
            content.anchorMin = vertical ? new Vector2(0f, 1f) : Vector2.zero;
            content.anchorMax = vertical ? new Vector2(1f, 1f) : new Vector2(0f, 1f);
            content.pivot = vertical ? new Vector2(0.5f, 1f) : new Vector2(0f, 0.5f);
        }

        /// <summary>
        /// Called after each layout with the items' whole length.
        /// </summary>
        protected abstract void OnLaidOut(float length);

        protected bool vertical { get { return scrollRect.vertical; } }
        protected RectTransform content { get { return scrollRect.content; } }

        protected float ViewSize
        {
            get
            {
                RectTransform view = scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)transform;
                return vertical ? view.rect.height : view.rect.width;
            }
        }

        // How far the content has moved past the list's start edge.
        protected float ScrollOffset
        {
            get { return vertical ? content.anchoredPosition.y : -content.anchoredPosition.x; }
        }

        protected void ScrollTo(float offset)
        {
            scrollRect.StopMovement();
            content.anchoredPosition = vertical ? new Vector2(0f, offset) : new Vector2(-offset, 0f);
        }

        protected float SizeOf(int position)
        {
            float size = sizes[position];
            return size >= 0f ? size : Mathf.Max(typicalSize, 0f);
        }

        protected float OffsetOf(int position)
        {
            float offset = 0f;
            for (int i = 0; i < position; i++) offset += SizeOf(i);
            return offset;
        }

        protected void Measure(int position, IItemView view)
        {
            Rect r = view.ItemRectTransform.rect;
            sizes[position] = vertical ? r.height : r.width;
            if (typicalSize < 0f) typicalSize = sizes[position];
        }

        private Stack<IItemView> Pool(int viewType)
        {
            Stack<IItemView> pool;
            if (!recycled.TryGetValue(viewType, out pool)) recycled[viewType] = pool = new Stack<IItemView>();
            return pool;
        }

        private void Recycle(int position)
        {
            IItemView view = shown[position];
            shown.Remove(position);
            view.ItemRectTransform.gameObject.SetActive(false);
            Pool(shownTypes[position]).Push(view);
        }

        // A view for the position, reused or new, filled and measured; false when the adapter gives none.
        private bool Show(int position)
        {
            int viewType = adapter.GetItemViewType(position);
            Stack<IItemView> pool = Pool(viewType);
            IItemView view = pool.Count > 0 ? pool.Pop() : adapter.GetView(position, this);
            if (view == null || view.ItemRectTransform == null) return false;
            RectTransform rt = view.ItemRectTransform;
            if (rt.parent != content) rt.SetParent(content, false);
            rt.gameObject.SetActive(true);
            shown[position] = view;
            shownTypes[position] = viewType;
            adapter.ProcessView(position, view, this);
            Measure(position, view);
            return true;
        }

        /// <summary>
        /// Shows the items the view now covers and hides the others. A view measured anew may move
        /// the items after it, so this goes on until no new view changes the lengths; then the
        /// content is sized to the items and each view placed at its item's offset.
        /// </summary>
        protected void Fill()
        {
            if (adapter == null || content == null) return;
            if (count > 0 && typicalSize < 0f && !Show(0)) return;
            float[] offsets = new float[count + 1];
            for (int pass = 0; pass <= count; pass++)
            {
                for (int i = 0; i < count; i++) offsets[i + 1] = offsets[i] + SizeOf(i);
                float start = ScrollOffset, end = start + ViewSize;
                List<int> wanted = new List<int>();
                for (int i = 0; i < count; i++)
                    if (offsets[i] < end && offsets[i + 1] > start) wanted.Add(i);
                foreach (int position in new List<int>(shown.Keys))
                    if (!wanted.Contains(position)) Recycle(position);
                bool moved = false;
                foreach (int position in wanted)
                {
                    if (shown.ContainsKey(position)) continue;
                    float assumed = SizeOf(position);
                    if (Show(position) && SizeOf(position) != assumed) moved = true;
                }
                if (!moved) break;
            }
            for (int i = 0; i < count; i++) offsets[i + 1] = offsets[i] + SizeOf(i);
            float length = offsets[count];

            AnchorContent();
            content.sizeDelta = vertical ? new Vector2(0f, length) : new Vector2(length, 0f);
            foreach (KeyValuePair<int, IItemView> item in shown) Place(item.Value.ItemRectTransform, offsets[item.Key]);

            switch (movementType)
            {
                case MovementType.Unrestricted: scrollRect.movementType = ScrollRect.MovementType.Unrestricted; break;
                case MovementType.Elastic: scrollRect.movementType = ScrollRect.MovementType.Elastic; break;
                case MovementType.Clamped: scrollRect.movementType = ScrollRect.MovementType.Clamped; break;
                default: scrollRect.movementType = length <= ViewSize ? ScrollRect.MovementType.Clamped : ScrollRect.MovementType.Elastic; break;
            }
            OnLaidOut(length);
        }

        // An item's start edge at the offset along the list, centred across it.
        private void Place(RectTransform item, float offset)
        {
            Rect r = item.rect;
            item.anchorMin = item.anchorMax = vertical ? new Vector2(0.5f, 1f) : new Vector2(0f, 0.5f);
            item.anchoredPosition = vertical
                ? new Vector2((item.pivot.x - 0.5f) * r.width, -offset - (1f - item.pivot.y) * r.height)
                : new Vector2(offset + item.pivot.x * r.width, (item.pivot.y - 0.5f) * r.height);
        }
    }
}
