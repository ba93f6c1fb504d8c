namespace SelbeRix.Word
{
    /// <summary>
    /// 步骤信息: one step of the build or play history (a key added, a key used, a shuffle).
    /// </summary>
    public class StepInfo
    {
        /// <summary>The key added or used in this step; null for a shuffle.</summary>
        public int[] Key;

        /// <summary>The board and key lists as they were before the step; GoBack returns to it.</summary>
        public MapInfo MapBefore;
    }
}
