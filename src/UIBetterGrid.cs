using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A one-line grid of the rows of a scroll view: the children are laid out one cell apart along
/// the scroll view's movement (down for a vertical list, right for a horizontal one). The screens
/// read cellSize to place the rows they build; SortBasedOnScrollMovement puts the children back
/// in order without gaps (after rows were destroyed), and WrapContent shows only the rows inside
/// the panel's clipped area when cullContent is set.
/// </summary>
public class UIBetterGrid : MonoBehaviour
{
    /// <summary> Distance between two rows (or columns) </summary>
    public float cellSize = 100f;
    /// <summary> Hide the rows that lie outside the panel </summary>
    public bool cullContent = false;

    private List<Transform> mChildren = new List<Transform>();

    bool IsHorizontal()
    {
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        return scrollView != null && scrollView.movement == UIScrollView.Movement.Horizontal;
    }

    /// <summary>
    /// Sorts the active children by their place along the movement (left to right, or top to
    /// bottom) and lays them out from the first one's place, one cell apart.
    /// </summary>
    public void SortBasedOnScrollMovement()
    {
        bool horizontal = IsHorizontal();
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf)
                mChildren.Add(t);
        }
        if (horizontal)
            mChildren.Sort(delegate (Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); });
        else
            mChildren.Sort(delegate (Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); });
        ResetChildPositions(horizontal);
    }

    void ResetChildPositions(bool horizontal)
    {
        if (mChildren.Count == 0)
            return;
        Vector3 start = mChildren[0].localPosition;
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            if (horizontal)
                t.localPosition = CTools.getVector3(start.x + cellSize * i, start.y, t.localPosition.z);
            else
                t.localPosition = CTools.getVector3(start.x, start.y - cellSize * i, t.localPosition.z);
        }
    }

    /// <summary>
    /// With cullContent, shows the sorted rows that lie inside the panel's clipped area (with one
    /// cell to spare) and hides the others; without it every row stays shown.
    /// </summary>
    public void WrapContent()
    {
        if (mChildren.Count == 0)
            SortBasedOnScrollMovement();
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (!cullContent || panel == null)
        {
            for (int i = 0; i < mChildren.Count; i++)
            {
                if (mChildren[i] != null)
                    mChildren[i].gameObject.SetActive(true);
            }
            return;
        }
        bool horizontal = IsHorizontal();
        Vector3[] corners = panel.worldCorners;
        float min = horizontal ? corners[0].x : corners[0].y;
        float max = horizontal ? corners[2].x : corners[2].y;
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            if (t == null)
                continue;
            float p = horizontal ? t.position.x : t.position.y;
            bool visible = p >= min - cellSize && p <= max + cellSize;
            t.gameObject.SetActive(visible);
        }
    }
}
