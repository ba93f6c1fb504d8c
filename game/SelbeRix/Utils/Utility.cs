using System.Collections.Generic;
using UnityEngine;

namespace SelbeRix.Utils
{
    /// <summary>
    /// JSON of the save records (Unity's field rules), random picks on the engine's Random, and text
    /// from Resources.
    /// </summary>
    public static class Utility
    {
        public static string classToJson<T>(T obj)
        {
            return JsonUtility.ToJson(obj);
        }

        public static T JsonToClass<T>(string json)
        {
            return JsonUtility.FromJson<T>(json);
        }

        /// <summary>
        /// count distinct items of list in random order (all of them when the list is shorter); the
        /// list itself is left as it is.
        /// </summary>
        public static List<T> getRandomList<T>(List<T> list, int count)
        {
            List<T> pool = new List<T>(list);
            List<T> picked = new List<T>();
            while (picked.Count < count && pool.Count > 0)
            {
                int index = Random.Range(0, pool.Count);
                picked.Add(pool[index]);
                pool.RemoveAt(index);
            }
            return picked;
        }

        /// <summary>
        /// An index into weights, each index as likely as its share of the total: {1, 3} gives 1
        /// three times in four.
        /// </summary>
        public static int GetRandomIndexByWeights(List<int> weights)
        {
            int total = 0;
            foreach (int weight in weights)
            {
                total += weight;
            }

            int roll = Random.Range(0, total);
            for (int i = 0; i < weights.Count; i++)
            {
                roll -= weights[i];
                if (roll < 0)
                {
                    return i;
                }
            }
            return weights.Count - 1;
        }

        /// <summary>The text of the Resources text file at path (no extension), null if none.</summary>
        public static string loadText(string path)
        {
            TextAsset text = Resources.Load<TextAsset>(path);
            return text == null ? null : text.text;
        }
    }
}
