using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 21: a debug component dropped into the running game with the player's `add`, its OnGUI buttons clicked by label.</summary>
[Collection("engine")]
public class DebugComponentsTests
{
    [Fact]
    public void SortChildren1LaysGridOnesChildrenIntoItsCellsRowByRow()
    {
        GameSession game = GameSession.Start();
        game.Run("wait 5", "add TestGrid2D {\"ifShow\": true}");
        TestGrid2D test = Object.FindObjectOfType<TestGrid2D>();

        // The inspector's part: grid1 an active grid holding six tweened children.
        // Start caches grid1's children, and the blank grid `add` gave had none, so it runs again over them.
        test.grid1.gameObject.SetActive(true);
        for (int i = 0; i < 6; i++)
            new GameObject("Child" + i, typeof(Tween2DPosition)).transform.SetParent(test.grid1.transform, false);
        test.SendMessage("Start");

        // CreateGrid2D: 5 by 5 cells over a centred 500 by 500 rect, 100 wide, cell (0,0) centred at (-200,-200).
        string output = game.Run("click CreateGrid2D", "click SortChildren1", "wait 1.1");
        Assert.DoesNotContain("nothing to click", output);

        // Row-major from the bottom left: children 0-4 fill the bottom row, child 5 starts the next.
        for (int i = 0; i < 6; i++)
        {
            Vector3 at = test.grid1.transform.GetChild(i).localPosition;
            Assert.Equal(-200f + 100f * (i % 5), at.x, 3);
            Assert.Equal(-200f + 100f * (i / 5), at.y, 3);
        }
    }

    [Fact]
    public void UIParticalSystemEmitsMovingStarsUntilEndEmit()
    {
        GameSession game = GameSession.Start();
        game.Run("wait 5", "add UIParticalSystem {\"gui_test\": true}");
        UIParticalSystem system = Object.FindObjectOfType<UIParticalSystem>();
        // The inspector's part: the star prefab and its colours.
        system.star_prefab = new GameObject("Star", typeof(RectTransform), typeof(Image), typeof(StarPartical));
        system.star_colors = new[] { Color.white };

        game.Run("click test emit start", "click test emit start", "wait 0.5");
        StarPartical[] stars = Object.FindObjectsOfType<StarPartical>().Where(star => star.gameObject.activeInHierarchy && star.name != "Star").ToArray();
        Assert.NotEmpty(stars);
        Assert.Contains(stars, star => star.transform.position != system.transform.position);

        game.Run("click test emit end", "wait 2");
        Assert.DoesNotContain(Object.FindObjectsOfType<StarPartical>(), star => star.gameObject.activeInHierarchy && star.name != "Star");
    }

    [Fact]
    public void TestRecursionLogsTheDepthItReached()
    {
        GameSession game = GameSession.Start();
        game.Run("wait 5", "add TestRecursion {\"if_show\": true}");
        Assert.Matches(@"\d{4,}", game.Logged("click Test Max Recursion Count"));
    }
}
