/*
 * Exercises Grid2D layouts. Start caches the RectTransform children of grid1 and grid2. When
 * ifShow is set, OnGUI offers buttons to size both grids, to tween grid1's children into its
 * cells, and to tween grid2's children onto grid1 positions around a center anchor. The sort
 * buttons use the lists from Start, so children added later are not moved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TestGrid2D : MonoBehaviour {
    public bool ifShow;

    public Grid2D grid1;
    public Grid2D grid2;

    List<RectTransform> children1;
    List<RectTransform> children2;
    public int max_x = 5;
    public int max_y = 5;

    public int center_anchor_x = 1;
    public int center_anchor_y = 1;
    // Use this for initialization
    void Start() {
        children1 = new List<RectTransform>();
        for (int i = 0; i < grid1.transform.childCount; i++) {
            children1.Add(grid1.transform.GetChild(i).GetComponent<RectTransform>());
        }
        children2 = new List<RectTransform>();
        for (int i = 0; i < grid2.transform.childCount; i++) {
            children2.Add(grid2.transform.GetChild(i).GetComponent<RectTransform>());
        }
    }

    void OnGUI() {
        if (ifShow) {
            if (GUILayout.Button("CreateGrid2D")) {
                CreateGrid2D();
            }

            if (GUILayout.Button("SortChildren1")) {
                SortChildren1();
            }
            if (GUILayout.Button("SortChildren2")) {
                SortChildren2();
            }
        }
    }
    private void SortChildren1() {
        for (int j = 0; j < grid1.YCount; j++) {
            for (int i = 0; i < grid1.XCount; i++) {
                // Row-major order: with XCount 5, cell (2,1) takes child 1 × 5 + 2 = 7. Cells
                // beyond the child count stay empty.
                int childIndex = j * grid1.XCount + i;

                if (childIndex < children1.Count) {
                    // Each child needs a Tween2DPosition; the tween restarts from its beginning
                    // and runs for 1 second.
                    Tween2DPosition tween = children1[childIndex].GetComponent<Tween2DPosition>();
                    tween.to = grid1.GetCellPositionSimply(new Vec2(i, j));
                    tween.duration = 1f;
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
            }
        }
    }

    private void SortChildren2() {
        Grid2D.CellOverlap(grid1, grid2, center_anchor_x, center_anchor_y);


        for (int i = 0; i < children2.Count; i++) {
            Tween2DPosition tween = children2[i].GetComponent<Tween2DPosition>();
            // Child i goes to column center_anchor_x, row center_anchor_y + i - 2; with anchor
            // (1,1), children 0 to 4 take rows -1 to 3.
            tween.to = grid1.GetCellPositionSimply(new Vec2(center_anchor_x, center_anchor_y+ i-2));

            tween.duration = 1f;
            tween.ResetToBeginning();
            tween.PlayForward();
        }


    }

    private void CreateGrid2D() {
        // Both grids use a centered pivot and the same max_x by max_y counts, sized 500 and 600.
        grid1.SetGrid2D(new Vector2(0.5f, 0.5f), new Vector2(500, 500), max_x, max_y);
        grid2.SetGrid2D(new Vector2(0.5f, 0.5f), new Vector2(600, 600), max_x, max_y);
    }


}
