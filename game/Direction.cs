/// <summary>
/// Names which side something comes from, including self and unknown.
/// </summary>
public enum Direction
{
            FromUp,
            FromBelow,
            FromLeft,
            FromRight,
            FromSelf,
            FromUnknow,
};
