/*
 * Holds a mutable pair of integers, x and y, set by its constructor.
 */
using UnityEngine;

public class Coordinate
{
    public int x;
    public int y;

    public Coordinate(int xin, int yin)
    {
        x = xin;
        y = yin;
    }
    
}
