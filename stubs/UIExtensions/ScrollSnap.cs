// Replacement for Unity UI Extensions' ScrollSnap as this project's copy of it has it (absent plug-in
// source; the copy adds pageTipText, ScrollVelocity, GotoPage(int, bool) and a public fastSwipeTarget):
// pages the content of the ScrollRect on its object. With autoLayoutItems the content's active
// children are sized to a 1/itemsVisibleAtOnce share of the view and laid side by side from the
// start edge (left, or top when vertical); page p puts child p at the view's start edge. A drag ends
// on the nearest page, or, when it was fast (at most fastSwipeTarget frames and at least
// fastSwipeThreshold units), on the page next to where it started in its direction. Moves to a page
// lerp over frames at ScrollVelocity; pageTipText shows "page/pages".
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        public enum ScrollDirection { Horizontal, Vertical }

        public ScrollDirection direction = ScrollDirection.Horizontal;
        public Button nextButton;
        public Button prevButton;
        public Text pageTipText;
        public int itemsVisibleAtOnce = 1;
        public bool autoLayoutItems = true;
        public bool linkScrolbarSteps;
        public bool linkScrolrectScrollSensitivity;
        public float ScrollVelocity = 7.5f;
        public bool useFastSwipe = true;
        public int fastSwipeThreshold = 100;
        public int fastSwipeTarget = 10;

        ScrollRect scroll;
        Vector2[] pages = new Vector2[0];
        bool lerp, dragging;
        Vector2 lerpTarget, dragStart;
        int dragFrames, dragStartPage;

        int axis { get { return direction == ScrollDirection.Horizontal ? 0 : 1; } }
        static float Along(Vector2 v, int axis) { return axis == 0 ? v.x : v.y; }

        RectTransform content
        {
            get
            {
                if (scroll == null) scroll = GetComponent<ScrollRect>();
                return scroll != null ? scroll.content : null;
            }
        }
        RectTransform view { get { return scroll.viewport != null ? scroll.viewport : (RectTransform)scroll.transform; } }

        void Start()
        {
            if (nextButton != null) nextButton.onClick.AddListener(NextScreen);
            if (prevButton != null) prevButton.onClick.AddListener(PreviousScreen);
            UpdateListItemsSize();
            UpdateListItemPositions();
            ShowPage();
        }

        // The content's items: its active children. Laid out, each is anchored at the start corner.
        static List<RectTransform> Items(RectTransform c)
        {
            var items = new List<RectTransform>();
            for (int i = 0; i < c.childCount; i++)
            {
                var item = c.GetChild(i) as RectTransform;
                if (item != null && item.gameObject.activeSelf) items.Add(item);
            }
            return items;
        }
        Vector2 StartCorner { get { return axis == 0 ? new Vector2(0f, 0.5f) : new Vector2(0.5f, 1f); } }

        float ItemSize() { return Along(view.rect.size, axis) / Mathf.Max(1, itemsVisibleAtOnce); }

        public void UpdateListItemsSize()
        {
            var c = content;
            if (c == null || !autoLayoutItems) return;
            float size = ItemSize(), across = Along(view.rect.size, 1 - axis);
            foreach (var item in Items(c))
            {
                item.anchorMin = item.anchorMax = item.pivot = StartCorner;
                item.sizeDelta = axis == 0 ? new Vector2(size, across) : new Vector2(across, size);
            }
        }

        public void UpdateListItemPositions()
        {
            var c = content;
            if (c == null) return;
            var items = Items(c);
            float size = ItemSize();
            if (autoLayoutItems)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].anchorMin = items[i].anchorMax = items[i].pivot = StartCorner;
                    items[i].anchoredPosition = axis == 0 ? new Vector2(i * size, 0f) : new Vector2(0f, -i * size);
                }
                c.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, items.Count * size);
            }

            // Where the content must be for each page: the page's first item at the view's start edge.
            var space = c.parent != null ? c.parent : c;
            float viewEdge = Edge(view, space);
            pages = new Vector2[Mathf.Max(1, items.Count - Mathf.Max(1, itemsVisibleAtOnce) + 1)];
            for (int p = 0; p < pages.Length; p++)
            {
                float move = p < items.Count ? viewEdge - Edge(items[p], space) : 0f;
                pages[p] = c.anchoredPosition + (axis == 0 ? new Vector2(move, 0f) : new Vector2(0f, move));
            }

            if (linkScrolrectScrollSensitivity) scroll.scrollSensitivity = size;
        }

        // The start edge of a rect (left, or top when vertical) in the local space of another transform.
        float Edge(RectTransform rt, Transform space)
        {
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            return Along(space.InverseTransformPoint(corners[axis == 0 ? 0 : 1]), axis);
        }

        int PageNearest(Vector2 position)
        {
            int best = 0;
            for (int p = 1; p < pages.Length; p++)
                if (Mathf.Abs(Along(pages[p] - position, axis)) < Mathf.Abs(Along(pages[best] - position, axis))) best = p;
            return best;
        }

        bool Ready()
        {
            if (content == null) return false;
            if (pages.Length == 0) UpdateListItemPositions();
            return true;
        }

        public int CurrentPage() { return Ready() ? PageNearest(content.anchoredPosition) : 0; }

        int TargetPage() { return lerp ? PageNearest(lerpTarget) : CurrentPage(); }

        // Moves to the page (clamped to the pages there are): over frames when lerp is set, else at once.
        public void GotoPage(int page, bool lerp)
        {
            if (!Ready()) return;
            var target = pages[Mathf.Clamp(page, 0, pages.Length - 1)];
            scroll.StopMovement();
            this.lerp = lerp;
            lerpTarget = target;
            if (!lerp) content.anchoredPosition = target;
            ShowPage();
        }

        public void NextScreen() { if (Ready()) GotoPage(TargetPage() + 1, true); }
        public void PreviousScreen() { if (Ready()) GotoPage(TargetPage() - 1, true); }
        public void ResetPage() { GotoPage(0, false); }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!Ready()) return;
            lerp = false;
            dragging = true;
            dragFrames = 0;
            dragStart = content.anchoredPosition;
            dragStartPage = CurrentPage();
        }

        public void OnDrag(PointerEventData eventData)
        {
            lerp = false;
            if (!dragging) OnBeginDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!dragging || !Ready()) return;
            dragging = false;
            float moved = Along(content.anchoredPosition - dragStart, axis);
            int page = CurrentPage();
            if (useFastSwipe && dragFrames <= fastSwipeTarget && Mathf.Abs(moved) >= fastSwipeThreshold && pages.Length > 1)
            {
                float step = Along(pages[1] - pages[0], axis);
                page = dragStartPage + (moved * step > 0f ? 1 : -1);
            }
            GotoPage(page, true);
        }

        void Update()
        {
            if (dragging) dragFrames++;
            if (lerp && content != null)
            {
                scroll.StopMovement();
                var pos = content.anchoredPosition;
                pos += (lerpTarget - pos) * Mathf.Clamp01(ScrollVelocity * Time.deltaTime);
                if ((lerpTarget - pos).magnitude < 0.25f) { pos = lerpTarget; lerp = false; }
                content.anchoredPosition = pos;
            }
            ShowPage();
        }

        void ShowPage()
        {
            if (pageTipText != null && pages.Length > 0) pageTipText.text = (CurrentPage() + 1) + "/" + pages.Length;
        }
    }
}
