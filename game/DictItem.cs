using System;

/// <summary>
/// One row of the item table. type holds an ItemType value; param is the coin amount for coins
/// and, for a discount card, the percentage of the price still paid.
/// </summary>
[Serializable]
public class DictItem
{
    public int id;
    public int type;
    public string param;
}
