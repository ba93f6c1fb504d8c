using UnityEngine;

/// <summary>
/// Lays XCount by YCount square cells over this RectTransform: cell (0,0) is bottom left, x grows
/// to the right and y upward. Cells are as large as fit the rect, and the block of cells sits in
/// the rect at its pivot: a centre pivot centres the block, a bottom pivot stands it on the bottom
/// edge. For example 5 by 5 cells over a centred 500 by 500 rect are 100 wide, cell (0,0) at
/// (-200,-200) and cell (2,2) at the centre.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class Grid2D : MonoBehaviour
{
    /// <summary>
    /// The cell size at which a cell's content is at scale 1; GridScale is the cell size over this.
    /// </summary>
    public float designCellSize = 100f;

    private int _xCount = 1;
    private int _yCount = 1;
    private float _cellSize;
    private Vector2 _blockOrigin;

    public int XCount
    {
        get { return _xCount; }
    }

    public int YCount
    {
        get { return _yCount; }
    }

    /// <summary>
    /// The scale that fits a cell's content, designed at designCellSize, into one cell.
    /// </summary>
    public Vector2 GridScale
    {
        get { return Vector2.one * (_cellSize / designCellSize); }
    }

    public void SetGrid2D(Vector2 pivot, Vector2 size, int x, int y)
    {
        RectTransform rt = GetComponent<RectTransform>();
        rt.pivot = pivot;
        rt.sizeDelta = size;
        SetGrid2D(x, y);
    }

    public void SetGrid2D(int x, int y)
    {
        _xCount = x;
        _yCount = y;
        Layout();
    }

    /// <summary>
    /// Cell size and the block's bottom-left corner, in local space, from the rect's current size.
    /// </summary>
    private void Layout()
    {
        RectTransform rt = GetComponent<RectTransform>();
        Vector2 size = rt.rect.size;
        _cellSize = Mathf.Min(size.x / _xCount, size.y / _yCount);
        _blockOrigin = new Vector2(-rt.pivot.x * _cellSize * _xCount, -rt.pivot.y * _cellSize * _yCount);
    }

    /// <summary>
    /// The cell's centre in this grid's local space, from the last layout.
    /// </summary>
    public Vector2 GetCellPositionSimply(Vec2 cell)
    {
        return _blockOrigin + new Vector2((cell.x + 0.5f) * _cellSize, (cell.y + 0.5f) * _cellSize);
    }

    /// <summary>
    /// The cell's centre in world space. With relayout the cells are first fitted again to the
    /// rect's current size; without it the last layout stands.
    /// </summary>
    public Vector3 GetCell3DPositon(Vec2 cell, bool relayout = true)
    {
        if (relayout)
        {
            Layout();
        }
        Vector2 local = GetCellPositionSimply(cell);
        return transform.TransformPoint(new Vector3(local.x, local.y, 0f));
    }

    /// <summary>
    /// Moves movedGrid so that its cell (x, y) lies on fixedGrid's cell (x, y).
    /// </summary>
    public static void CellOverlap(Grid2D fixedGrid, Grid2D movedGrid, int x, int y)
    {
        Vec2 cell = new Vec2(x, y);
        movedGrid.transform.position += fixedGrid.GetCell3DPositon(cell) - movedGrid.GetCell3DPositon(cell);
    }
}
