/*
 * Snaps a horizontal ScrollRect to evenly spaced pages stored as normalized positions. While no
 * drag is active and a page has been set, Update eases the scroll position toward
 * targethorizontal. A drag records its start time and point; on release it either steps one page
 * for a quick swipe or picks the page nearest the current scroll position. SetPageCount should run
 * first, since the release handler reads from the page list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zero.ZeroEngine.Base;

[RequireComponent(typeof(ScrollRect))]
public class DragSwitchPage : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public delegate void SwitchPageHandler(int pageIndex);
    public SwitchPageHandler OnSwitchPage;

    public float smoothSpeed = 4f;


    private ScrollRect scrollRect;
    private List<float> page = new List<float>();
    private bool isDrag;
    private bool isInited;
    private float dragActionDuration = 0.2f;
    private float beginDragTimer;
    private Vector2 beginDragPos = Vector2.zero;
    private Vector2 endDragPos = Vector2.zero;
    private float targethorizontal;


    private int curPage;

    public int curPageIndex { get { return curPage; } }
    private void Awake()
    {
        scrollRect = transform.GetComponent<ScrollRect>();
    }

    private void Update()
    {
        if (!isDrag && isInited)
        {
            // Lerp covers a fixed fraction of the remaining gap each frame, so with smoothSpeed 4
            // at 60 frames per second about 7% closes per frame, slowing near the target.
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, targethorizontal, Time.deltaTime * smoothSpeed);
        }
    }

    public void SetPageCount(int pageCount, int index)
    {
        //重新初始化页数
        page = new List<float>();
        for (int i = 0; i < pageCount; i++)
        {
            // Page positions run from 0 to 1, e.g. 3 pages give 0, 0.5, 1; a single page sits at 0.
            float pageHorizontal = pageCount > 1 ? (float)i / (float)(pageCount - 1) : 0f;
            page.Add(pageHorizontal);
        }

        TrackPageIndex(index);
    }

    public void TrackPageIndex(int pageIndex)
    {

		// Callers pass 1-based page numbers while curPage and OnSwitchPage use 0-based indices; an
		// out-of-range number leaves the current page and target unchanged.
		int index=pageIndex-1;
        if(index>=page.Count||index<0)
            return;
        curPage = index;
        targethorizontal = page[curPage];
        if (scrollRect == null)
        {
            XLogger.Error("scrollRect == null");
        }
        // Jumps straight to the page instead of easing, and marks the component ready so Update
        // starts easing afterwards.
        scrollRect.horizontalNormalizedPosition = targethorizontal;
        isInited = true;
    }

    public void onPageSwitch(int pageIndex)
    {
		int index=pageIndex-1;
        if(index>=page.Count||index<0)
            return;
        curPage = Mathf.Clamp(index, 0, page.Count - 1);
        // Unlike TrackPageIndex, this notifies listeners and lets Update ease to the page.
        OnSwitchPage(curPage);
        targethorizontal = page[curPage];
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        beginDragTimer = Time.time;
        beginDragPos = eventData.position;
        curPage = FindPageIndex();

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
        // Only a release within 0.2 seconds of the start counts as a swipe.
        if ((Time.time - beginDragTimer) < dragActionDuration)
        {
            endDragPos = eventData.position;
            if (Mathf.Abs(endDragPos.x - beginDragPos.x) < 50)
            {
                // A quick drag shorter than 50 pixels changes nothing, so Update resumes easing
                // toward the previous target.
                return;
            }

            // Dragging right steps to the previous page and dragging left to the next, clamped at
            // both ends.
            if (endDragPos.x - beginDragPos.x > 0)
            {
                curPage--;
            }
            else
            {
                curPage++;
            }

            curPage = Mathf.Clamp(curPage, 0, page.Count - 1);
            OnSwitchPage(curPage);
            targethorizontal = page[curPage];

        }
        else
        {
            // Slow drags settle on whichever page is closest to where the content was let go.
            curPage = FindPageIndex();
            OnSwitchPage(curPage);
            targethorizontal = page[curPage];
        }

    }


    /// <summary>
    /// With pages at 0, 0.5 and 1 and a scroll position of 0.7, returns 1. Ties go to the lower
    /// index because only a strictly smaller distance replaces the best, and an empty list returns
    /// 0.
    /// </summary>
    private int FindPageIndex()
    {
        float cur = scrollRect.horizontalNormalizedPosition;
        int index = 0;
        if (page.Count == 0)
        {
            return index;
        }
        float pageDelta = Mathf.Abs(page[index] - cur);
        for (int i = 1; i < page.Count; i++)
        {
            float deltaI = Mathf.Abs(page[i] - cur);
            if (deltaI < pageDelta)
            {
                index = i;
                pageDelta = deltaI;
            }
        }

        return index;
    }
}
