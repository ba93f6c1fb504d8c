/*
 * Builds every ordering of the integers 0 to n-1 by depth-first backtracking. GetFullPermutation
 * fills a pool with the unused numbers and starts an empty prefix. The recursive helper moves one
 * number at a time from the pool to the prefix. It records a copy whenever the pool is empty, then
 * restores both lists before trying the next choice. Orderings come out in lexicographic order
 * because the pool is still sorted after each restore.
 */
using System;
using System.Collections.Generic;

namespace AnalysisCore
{
    public static class MathUtils {
        /// <summary>
        /// For n = 3 this gives six lists, from [0,1,2] to [2,1,0]; n = 0 gives one empty list.
        /// </summary>
        public static List<List<int>> GetFullPermutation(int n)
        {
            List<List<int>> results = new List<List<int>>();
            List<int> rest_int = new List<int>();
            for (int i = 0; i < n; i++)
            {
                rest_int.Add(i);
            }
            List<int> int_list_recursion = new List<int>();
            GetFullPermutationRecursion(n, ref rest_int, ref results, ref int_list_recursion, true);
            return results;
        }
        static void GetFullPermutationRecursion(int rest_int_count, ref List<int> rest_int, 
            ref List<List<int>> results, ref List<int> int_list_recursion, bool entrance = true)// 提起来 当作参数 可以避免在 Debug 下的严重的 GC
        {
            if (entrance)
            {
                int_list_recursion.Clear();
            }
            if (rest_int_count == 0)
            {
                // The prefix keeps changing as the recursion unwinds, so a copy is stored, not the
                // shared list.
                results.Add(new List<int>(int_list_recursion));
            }
            for (int i = 0; i < rest_int_count; ++i)
            {
                int remove = rest_int[i];
                int_list_recursion.Add(rest_int[i]);
                rest_int.RemoveAt(i);
                GetFullPermutationRecursion(rest_int_count - 1, ref rest_int, ref results, ref int_list_recursion, false);

                // Putting the number back at the same index and popping it from the prefix undoes
                // the step, so the next iteration sees the same pool.
                rest_int.Insert(i, remove);
                int_list_recursion.RemoveAt(int_list_recursion.Count - 1);
            }
        }

        public static void GetFullPermutationExample()
        {
            List<List<int>> list = GetFullPermutation(6);
            for (int i = 0; i < list.Count; ++i )
            {
                for (int j = 0; j < list[i].Count; j++)
                {
                    Console.Write(list[i][j] + "   ");
                }
                Console.Write("\n");
            }
        } 

        public static bool floatEquals(float p_fA , float p_fB) {
            // For example, 1.00005 and 1.0 count as equal, but 1.0002 and 1.0 do not.
            if (Math.Abs(p_fA - p_fB) < 0.0001f) {
                return true;
            } else {
                return false;
            }
        }

    }
}
