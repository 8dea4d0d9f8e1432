using System;

/// <summary>
/// One straight run of a pattern's path: so many cells in one direction.
/// </summary>
[Serializable]
public class PathChain
{
    public int length;
    public Direction direction;

    public PathChain(int lengthIn, Direction directionIn)
    {
        length = lengthIn;
        direction = directionIn;
    }
}
