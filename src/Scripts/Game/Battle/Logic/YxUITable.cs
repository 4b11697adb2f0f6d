/*
 * Lays out the children once on Start, or on the next LateUpdate after repositionNow is set; a
 * Reposition call before Start only sets that flag. Each column is as wide as its widest cell and
 * each row as tall as its tallest, both with padding on each side. Cells are placed from the
 * top-left, with x running rightward and y downward.
 */
using System.Collections.Generic;
using UnityEngine;

// The project's UITable: lays its children out in `columns` columns (0: one row), each cell as large as its widgets.
// A negative value lays them out in -columns rows instead, filled column by column (the bag's bottom strip).
public class YxUITable : MonoBehaviour
{
    public int columns = 0;
    public Vector2 padding = Vector2.zero;
    public bool sorted = false;
    public bool hideInactive = true;
    public bool repositionNow = false;
    private bool mStarted = false;

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void LateUpdate()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }
        List<Transform> children = UIGrid.Children(transform, sorted, hideInactive);
        int n = children.Count;
        if (n == 0) return;
        // Example: 7 children with columns 3 give 3 rows and 3 columns; columns -2 gives 2 rows
        // and 4 columns, with i going down, then across.
        int rows = columns < 0 ? -columns : (columns > 0 ? (n + columns - 1) / columns : 1);
        int cols = columns > 0 ? columns : (n + rows - 1) / rows;
        Bounds[] cell = new Bounds[n];
        float[] colX = new float[cols + 1];
        float[] rowY = new float[rows + 1];
        for (int i = 0; i < n; i++)
        {
            Transform t = children[i];
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t);
            Vector3 min = Vector3.Scale(b.min, t.localScale), max = Vector3.Scale(b.max, t.localScale);
            cell[i] = new Bounds((min + max) * 0.5f, max - min);
            int c = Col(i, rows, cols), r = Row(i, rows, cols);
            // Slot c+1 holds column c's width, so the prefix sum below turns colX[c] into the left
            // edge of column c.
            colX[c + 1] = Mathf.Max(colX[c + 1], cell[i].size.x + padding.x * 2f);
            rowY[r + 1] = Mathf.Max(rowY[r + 1], cell[i].size.y + padding.y * 2f);
        }
        for (int c = 1; c <= cols; c++) colX[c] += colX[c - 1];
        for (int r = 1; r <= rows; r++) rowY[r] += rowY[r - 1];
        for (int i = 0; i < n; i++)
        {
            Vector3 pos = children[i].localPosition;
            // Shifts the child so its bounds start at the column edge plus padding, whatever its
            // pivot.
            pos.x = colX[Col(i, rows, cols)] - cell[i].min.x + padding.x;
            pos.y = -rowY[Row(i, rows, cols)] - cell[i].max.y - padding.y;
            children[i].localPosition = pos;
        }
    }

    private int Col(int i, int rows, int cols)
    {
        return columns < 0 ? i / rows : i % cols;
    }

    private int Row(int i, int rows, int cols)
    {
        return columns < 0 ? i % rows : i / cols;
    }
}
