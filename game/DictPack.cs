using System;

/// <summary>
/// One row of the pack table. colorTheme holds a ColorThemeType value; reward is the coins paid
/// when the pack's last level is passed.
/// </summary>
[Serializable]
public class DictPack
{
    public int id;
    public int boardId;
    //背景图名
    public string bg;
    public int colorTheme;
    public int reward;
}
