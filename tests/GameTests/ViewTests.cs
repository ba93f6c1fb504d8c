/*
 * Exercises view helpers one test each: BaseView's count of focus blocks, Grid2D's cell positions
 * and the alignment of two grids, and MonoRecyclablePool's handing out of exposed and recyclable
 * objects, using a PooledItem that counts the pool's init and reset calls.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class ViewTests
{
    /// <summary>A pooled object that counts how often the pool readies it.</summary>
    public class PooledItem : MonoRecyclableObject
    {
        public int Inits;
        public int Resets;

        public override void IRecycledInit(object arg = null)
        {
            Inits++;
        }

        public override void IRecycledReset(object arg = null)
        {
            Resets++;
        }
    }

    public ViewTests()
    {
        EngineLoop.Reset();
    }

    private static Grid2D NewGrid(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        return go.AddComponent<Grid2D>();
    }

    /// <summary>
    /// Compares by distance under 0.001 so float rounding in the grid maths does not fail the
    /// check.
    /// </summary>
    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void BaseView_HasFocusOnlyWhenTheLastBlockIsRemoved()
    {
        BaseView view = new GameObject("view").AddComponent<BaseView>();
        Assert.True(view.IsFocused);

        view.AddFocusBlock();
        view.AddFocusBlock();
        Assert.False(view.IsFocused);

        // RemoveFocusBlock returns true only when the count reaches zero: with two blocks, the
        // first removal leaves one and returns false.
        Assert.False(view.RemoveFocusBlock());
        Assert.Equal(1, view.FocusBlockCount);
        Assert.True(view.RemoveFocusBlock());
        Assert.True(view.IsFocused);

        // A removal with no block left keeps the count at zero, so the next block still counts.
        view.RemoveFocusBlock();
        Assert.Equal(0, view.FocusBlockCount);
        view.AddFocusBlock();
        Assert.False(view.IsFocused);
    }

    [Fact]
    public void Grid2D_PlacesCellsFromTheBottomLeftInsideItsRect()
    {
        Grid2D grid = NewGrid("grid");
        grid.SetGrid2D(new Vector2(0.5f, 0.5f), new Vector2(500, 500), 5, 5);

        Assert.Equal(5, grid.XCount);
        Assert.Equal(5, grid.YCount);
        // Cells are 500 / 5 = 100 wide and the block is centered, so cell 0 sits at -250 + 50 =
        // -200 and cell 4 at +200.
        AssertNear(new Vector3(-200, -200), grid.GetCellPositionSimply(new Vec2(0, 0)));
        AssertNear(new Vector3(0, 0), grid.GetCellPositionSimply(new Vec2(2, 2)));
        AssertNear(new Vector3(200, -100), grid.GetCellPositionSimply(new Vec2(4, 1)));
        AssertNear(Vector2.one, grid.GridScale);

        // Square cells as large as fit (100 here, from the height), the block stood on the
        // bottom edge by the bottom pivot, and world positions following the grid's own.
        grid.SetGrid2D(new Vector2(0.5f, 0f), new Vector2(600, 400), 3, 4);
        grid.transform.position = new Vector3(10, 20, 0);
        AssertNear(new Vector3(-100, 50), grid.GetCellPositionSimply(new Vec2(0, 0)));
        // Cell (2, 3): x = -100 + 2 x 100 = 100, y = 50 + 3 x 100 = 350, plus the grid's (10, 20)
        // gives (110, 370).
        AssertNear(new Vector3(110, 370, 0), grid.GetCell3DPositon(new Vec2(2, 3)));
    }

    [Fact]
    public void Grid2D_CellOverlapMovesTheSecondGridOntoTheFirstAtThatCell()
    {
        Grid2D grid1 = NewGrid("grid1");
        Grid2D grid2 = NewGrid("grid2");
        grid1.SetGrid2D(new Vector2(0.5f, 0.5f), new Vector2(500, 500), 5, 5);
        grid2.SetGrid2D(new Vector2(0.5f, 0.5f), new Vector2(600, 600), 5, 5);

        Grid2D.CellOverlap(grid1, grid2, 1, 1);

        AssertNear(grid1.GetCell3DPositon(new Vec2(1, 1)), grid2.GetCell3DPositon(new Vec2(1, 1)));
        // Cell (1, 1) is at -250 + 150 = -100 in grid1 (100-wide cells) and -300 + 180 = -120 in
        // grid2 (120-wide cells), so grid2 moves by +20 on both axes while grid1 stays put.
        AssertNear(new Vector3(20, 20, 0), grid2.transform.position);
        Assert.Equal(Vector3.zero, grid1.transform.position);
    }

    [Fact]
    public void MonoRecyclablePool_HandsBackOnlyARecycledObjectReset()
    {
        MonoRecyclablePool<PooledItem> pool = new MonoRecyclablePool<PooledItem>();
        PooledItem a = new GameObject("a").AddComponent<PooledItem>();
        PooledItem b = new GameObject("b").AddComponent<PooledItem>();
        pool.AddWithIRecycledInit(a);
        pool.AddWithIRecycledInit(b);
        a.SetExposed();
        b.SetExposed();
        // Adding to the pool runs the init once.
        Assert.Equal(1, b.Inits);

        // Both objects are exposed, so none is recyclable yet.
        Assert.Null(pool.GetRecyclableObject());
        Assert.Same(b, pool.GetExposedObject(item => item.name == "b"));

        // The chained calls mark b as no longer exposed and as recyclable.
        b.SetUnexposed().SetRecyclable();
        Assert.Null(pool.GetExposedObject(item => item.name == "b"));
        Assert.Same(b, pool.GetRecyclableObject());
        // Only the object handed back is reset; a was never recycled.
        Assert.Equal(1, b.Resets);
        Assert.Equal(0, a.Resets);
    }
}
