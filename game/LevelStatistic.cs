/*
 * Lazily built singleton that lays out a fixed catalogue of 40 packs. Each pack holds
 * themeNumPerPack themes of levelNumPerTheme levels, and levels are numbered 1 to 1000 in order.
 * Init fills flat lists of pack names, theme names and level numbers, plus two lookup maps. The
 * query methods turn zero-based pack and theme positions into slices of those flat lists.
 */
using System.Collections.Generic;

public class LevelStatistic
{
    public const int themeNumPerPack = 5;
    public const int levelNumPerTheme = 5;

    private static LevelStatistic instance = null;
    private Dictionary<string, List<int>> themeAndLevels;
    /// <summary>
    /// Keyed by one-based pack number, while GetStartPackByTopLevel and GetThemesByPack use
    /// zero-based positions.
    /// </summary>
    private Dictionary<int, List<string>> packsAndThemes;
    public int topLevel = 0;
    public int totalLevels = 0;
    public readonly List<int> levels = new List<int>();
    public readonly List<string> packs = new List<string>();
    public readonly List<string> themes = new List<string>();

    public static LevelStatistic Instance
    {
        get
        {
            // Init runs on first access only, so the lists are filled once.
            if (instance == null)
            {
                instance = new LevelStatistic();
                instance.Init();
            }
            return instance;
        }
    }

    public Dictionary<string, List<int>> ThemeAndLevels
    {
        get
        {
            return themeAndLevels;
        }
    }

    public Dictionary<int, List<string>> PacksAndThemes
    {
        get
        {
            return packsAndThemes;
        }
    }

    void Init()
    {
        themeAndLevels = new Dictionary<string, List<int>>();
        packsAndThemes = new Dictionary<int, List<string>>();
        for (int packIndex = 1; packIndex <= 40; packIndex++)
        {
            string packTmp = string.Format("pack{0}", packIndex); 
            if(!packsAndThemes.ContainsKey(packIndex))
            {
                packsAndThemes.Add(packIndex, new List<string>());
            }
            packs.Add(packTmp);

            for (int j = 1; j <= themeNumPerPack; j++)
            {
                string themeTmp = string.Format("{0}_theme{1}", packTmp, j); 
                packsAndThemes[packIndex].Add(themeTmp);
                if(!themeAndLevels.ContainsKey(themeTmp))
                {
                    themeAndLevels.Add(themeTmp, new List<int>());
                }
                themes.Add(themeTmp);
                for (int levelIndex=1; levelIndex <= levelNumPerTheme; levelIndex ++)
                {
                    // levels.Count + 1 numbers levels consecutively across all packs: pack1_theme2
                    // gets 6 to 10, and pack2_theme1 gets 26 to 30.
                    themeAndLevels[themeTmp].Add(levels.Count + 1);
                    levels.Add(levels.Count + 1);
                }
            }
        }
        // Equals the 40 × 5 × 5 levels built above, but is set directly rather than from
        // levels.Count.
        totalLevels = 1000;
    }

    public string GetStartPackByTopLevel(int topLevel, out int packIndex)
    {
        int levelPerPack = themeNumPerPack * levelNumPerTheme;
        // Rounds up to the pack holding topLevel, then makes it zero-based. topLevel 25 gives 1 +
        // 0 − 1 = 0 (pack1); topLevel 26 gives 1 + 1 − 1 = 1 (pack2).
        int packsIndex = topLevel / levelPerPack + (topLevel % levelPerPack == 0 ? 0 : 1) - 1;

        // Level 0 and levels beyond 1000 yield packIndex -1 and null.
        if(packsIndex >= 0 && Instance.packs.Count > packsIndex)
        {
            packIndex = packsIndex;
            return Instance.packs[packsIndex];
        }
        packIndex = -1;
        return null;
    }

    public bool GetThemesByPack(int pack, ref List<string> result)
    {
        if (result == null)
            return false;
        result.Clear();
        // pack is zero-based: pack 1 reads themes[5..9], which are pack2_theme1 to pack2_theme5.
        var themeFromIndex = pack * LevelStatistic.themeNumPerPack;
        for(var i=themeFromIndex; i<themeFromIndex + LevelStatistic.themeNumPerPack; ++i)
        {
            result.Add(Instance.themes[i]);
        }

        return true;
    }

    public bool GetLevelsByTheme(int theme, ref List<int> result)
    {
        if (result == null)
            return false;
        result.Clear();
        // theme is a zero-based position in themes: theme 2 reads levels[10..14], which are levels
        // 11 to 15.
        var levelFromIndex = theme * LevelStatistic.levelNumPerTheme;
        for(var i=levelFromIndex; i<levelFromIndex + LevelStatistic.levelNumPerTheme; ++i)
        {
            result.Add(Instance.levels[i]);
        }

        return true;
    }

    public bool GetLevelsByThemeName(string themeName, ref List<int> levels)
    {
        if (levels == null)
            return false;
        levels.Clear();
        // The theme name is turned into its position in themes, the numbering GetLevelsByTheme
        // expects.
        return GetLevelsByTheme(instance.themes.IndexOf(themeName), ref levels);
    }
}
