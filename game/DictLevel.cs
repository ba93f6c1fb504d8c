using System;

/// <summary>
/// One row of the level table: the pack the level belongs to and how many of its cells pay coins.
/// </summary>
[Serializable]
public class DictLevel
{
    public int id;
    public int packId;
    //奖励格子数
    public int reward;
}
