/*
 * Hides the children of this object that lie outside the clipped area of a parent scroll panel,
 * widened by cullingRadius, so only items near the view stay active. On Start it finds the
 * enclosing panel and scroll view, stores the children in items, culls once and then hooks the
 * panel's clip-move callback so culling runs again as the view scrolls. SetRefresh makes the next
 * culling pass rebuild the child list at end of frame instead of culling. Only one axis is tested,
 * chosen from the scroll view's movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class UISetGridVisible : MonoBehaviour
{

    private Transform cachedTransform;

    private UIScrollView mScroll;

    private UIPanel mPanel;

    private bool mHorizontal;

    private bool mRefresh;

    /// <summary>
    /// Margin in local units beyond each panel edge; items within it stay active.
    /// </summary>
    public int cullingRadius = 100;

    private bool mFirstTime = true;

    /// <summary>
    /// Child list culled by WrapContent; it is rebuilt only by SortBasedOnScrollMovement or a
    /// refresh pass.
    /// </summary>
    private List<Transform> items = new List<Transform>();


    protected virtual void Initialize()
    {
        SortBasedOnScrollMovement();
        WrapContent();


        if (mScroll != null)
        {
            // Assignment replaces any onClipMove handler already on that panel, so each clipping
            // move reruns WrapContent.
            mScroll.GetComponent<UIPanel>().onClipMove = new UIPanel.OnClippingMoved(this.OnMove);
        }

        mFirstTime = false;
    }

    protected virtual void OnMove(UIPanel panel)
    {
        WrapContent();
    }

    protected virtual void OnMove()
    {
        WrapContent();
    }

    [ContextMenu("Sort Based on Scroll Movement")]
    public void SortBasedOnScrollMovement()
    {
        if (!CacheScrollView()) return;

        // Cache all children and place them in order
        items.Clear();
        for (int i = 0; i < cachedTransform.childCount; ++i)
            items.Add(cachedTransform.GetChild(i));
    }


    IEnumerator RefreshOnScrollMovement()
    {
        if (!CacheScrollView())
        {
            yield return 0;
        }

        // Waiting for end of frame lets children added or removed this frame be included in the
        // rebuilt list.
        yield return new WaitForEndOfFrame();

        // Cache all children and place them in order
        items.Clear();
        for (int i = 0; i < cachedTransform.childCount; ++i)
            items.Add(cachedTransform.GetChild(i));
    }

    public void SetRefresh()
    {
        mRefresh = true;
    }

    protected bool CacheScrollView()
    {
        cachedTransform = transform;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScroll = mPanel.GetComponent<UIScrollView>();
        if (mScroll == null)
        {
            return false;
        }
        // Only horizontal or vertical movement is handled; any other mode makes this return false.
        if (mScroll.movement == UIScrollView.Movement.Horizontal)
        {
            mHorizontal = true;
        }
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
        {
            mHorizontal = false;
        }
        else
        {
            return false;
        }
        return true;
    }

    public void WrapContent()
    {
        // A pending refresh uses up this call: the list is rebuilt later and no culling happens
        // now.
        if (mRefresh)
        {
            mRefresh = false;
            StartCoroutine(RefreshOnScrollMovement());
            return;
        }

        // Corners are moved into this object's local space; NGUI orders them bottom-left,
        // top-left, top-right, bottom-right, so 0 and 2 are opposite.
        Vector3[] corners = mPanel.worldCorners;

        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = cachedTransform.InverseTransformPoint(v);
            corners[i] = v;
        }

        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);

        if (mHorizontal)
        {
            // Example: corners at x -200 and 200 with cullingRadius 100 keep items active whose
            // offset lies strictly between -300 and 300.
            float extents = corners[0].x - cullingRadius;
            float maxBounds = corners[2].x + cullingRadius;
            for (int i = 0, imax = items.Count; i < imax; ++i)
            {
                Transform t = items[i];
                float distance = t.localPosition.x - center.x;
                // Adding the clip offset and subtracting the grid's own position measures the item
                // relative to the scrolled view.
                distance += mPanel.clipOffset.x - cachedTransform.localPosition.x;

                // Items being pressed keep their current state, so a held item is never toggled.
                if (!UICamera.IsPressed(t.gameObject)) NGUITools.SetActive(t.gameObject, distance > extents && distance < maxBounds, false);

            }
        }
        else
        {
            float extents = corners[0].y - cullingRadius;
            float maxBounds = corners[2].y + cullingRadius;

            for (int i = 0, imax = items.Count; i < imax; ++i)
            {
                Transform t = items[i];
                float distance = t.localPosition.y - center.y;
                distance += mPanel.clipOffset.y - cachedTransform.localPosition.y;

                if (!UICamera.IsPressed(t.gameObject)) NGUITools.SetActive(t.gameObject, distance > extents && distance < maxBounds, false);
            }
        }

        mScroll.shouldMove = true;

    }

    protected virtual void Start()
    {
        Initialize();
    }
}
