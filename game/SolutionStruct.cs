/*
 * Holds one solution as parallel lists of word indexes, word strings and Vec2Path paths. The copy
 * constructor builds new lists that hold the same elements. is_strange flags mismatched index and
 * path lists, and IsSolutionEqual compares two solutions by their paths alone. Dispose only sets a
 * flag.
 */
using System;
using System.Collections.Generic;

public class SolutionStruct : IDisposable{

    public List<int> wordIndexSequence = new List<int>();
    public List<string> wordSequence = new List<string>();
    public List<Vec2Path> wordSolutionList = new List<Vec2Path>();

    bool m_disposed;

    public SolutionStruct() {

    }

    public SolutionStruct(SolutionStruct other) {
        this.wordIndexSequence = new List<int>(other.wordIndexSequence);
        this.wordSequence = new List<string>(other.wordSequence);
        this.wordSolutionList = new List<Vec2Path>(other.wordSolutionList);
    }

    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing) {
        if (!m_disposed) {
            m_disposed = true;
        }
    }

    ~SolutionStruct() {
        Dispose(false);
    }

    public bool is_strange{
        get{
            // wordSequence is not checked; only the index and path lists must exist and match in
            // count.
            if (wordIndexSequence == null || wordSolutionList == null) {
                return true;
            }

            if (wordIndexSequence.Count != wordSolutionList.Count) {
                return true;
            }

            return false;
        }
    }

    public static bool IsSolutionEqual(SolutionStruct x, SolutionStruct y){
        // Both arguments must be non-null. Paths are compared pairwise in order, so the same paths
        // in another order count as unequal.
        if (x.wordSolutionList == null || y.wordSolutionList == null || x.wordSolutionList.Count != y.wordSolutionList.Count) {
            return false;
        }

        for (int i = 0; i < x.wordSolutionList.Count; ++i) {
            if (!x.wordSolutionList[i].PathEquals(y.wordSolutionList[i])) {
                return false;
            }
        }

        return true;
    }
}
