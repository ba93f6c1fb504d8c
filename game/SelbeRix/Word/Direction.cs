namespace SelbeRix.Word
{
    /// <summary>Represents the 4 possible directions to create a word</summary>
    public enum Direction { Up, Down, Left, Right }
}
