using System;

/// <summary>
/// One row of the board table; a board groups packs on the level select screen.
/// </summary>
[Serializable]
public class DictBoard
{
    public int id;
    public string name;
}
