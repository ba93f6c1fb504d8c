/*
 * Integer grid coordinates and straight cell-to-cell paths for the letter grid. Vec2 is a mutable
 * class, so values are changed through the static Set and Copy helpers and combined through the +
 * and − operators, and ToString and Parse share the "x*y" text form. Vec2Path holds two Vec2
 * references and derives from them its offset, its Chebyshev length, its direction and each
 * intermediate cell.
 */
using System;
using UnityEngine;

[Serializable]
public class Vec2
{
    public int x;
    public int y;

    public Vec2(){}

    public Vec2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public Vec2(Vec2 prototype)
    {
        x = prototype.x;
        y = prototype.y;
    }

    public override string ToString()
    {
        return x + "*" + y;
    }

    public static bool Vec2Equal(Vec2 a, Vec2 b)
    {
        return a.x == b.x && a.y == b.y;
    }
    public static void Set(Vec2 aVec2, int x, int y)
    {
        aVec2.x = x;
        aVec2.y = y;
    }
    public static void Copy(Vec2 original, Vec2 copy)
    {
        copy.x = original.x;
        copy.y = original.y;
    }
    public static Vec2 operator +(Vec2 lhs, Vec2 rhs)
    {
        return new Vec2(lhs.x + rhs.x, lhs.y + rhs.y);
    }
    public static Vec2 operator -(Vec2 lhs, Vec2 rhs)
    {
        return new Vec2(lhs.x - rhs.x, lhs.y - rhs.y);
    }

    /// <summary>
    /// Parse reverses ToString: "3*4" gives (3,4), while "3*4*5" or "3*a" return null; a different
    /// separator can be passed.
    /// </summary>
    public static Vec2 Parse(string jsn_string, char split = '*')
    {
        string[] str_arr = jsn_string.Split(split);
        Vec2 ret = new Vec2();
        if (str_arr.Length != 2)    return null;
        if (!int.TryParse(str_arr[0], out ret.x))   return null;
        if (!int.TryParse(str_arr[1], out ret.y))   return null;
        return ret;
    }
}

public class Vec2Path
{
    public int moveCellID = 0;
    public Vec2 from = null;
    public Vec2 to = null;
    public Vec2Path() { }
    public Vec2Path(Vec2 from, Vec2 to)
    {
        this.from = from;
        this.to = to;
    }

    public bool IsNull()
    {
        if (from == null || to == null)
        {
            return true;
        }
        return false;
    }

    public Vec2 OffsetVec()
    {
        return to - from;
    }

    public Direction PathDirection
    {
        get
        {
            if (IsNull())
                return Direction.FromUnknow;
            Vec2 offset = OffsetVec();
            // x is tested before y, so a diagonal offset such as (2,2) reports FromLeft, and a
            // zero offset gives FromSelf.
            if (offset.x > 0)
                return Direction.FromLeft;
            else if (offset.x < 0)
                return Direction.FromRight;
            else if (offset.y > 0)
                return Direction.FromBelow;
            else if (offset.y < 0)
                return Direction.FromUp;
            else
                return Direction.FromSelf;
        }
    }

    public int Distance()
    { 
        // Chebyshev length: (1,5)→(1,1) has offset (0,−4) and so Distance 4.
        return Math.Max(Math.Abs(OffsetVec().x), Math.Abs(OffsetVec().y));
    }

    public Vec2 GetMidVecByIndex(int i)
    {
        // Valid indices run from 0 to Distance inclusive; anything outside returns null.
        if(i<0 || i>Distance()){
            return null;
        }
        if (i == 0)
            return new Vec2(from);
        // Each axis is divided by Distance before multiplying by i, in integers; for (6,1)→(2,1)
        // and i = 2 this is from + (−4/4·2, 0) = (4,1).
        return from + new Vec2(OffsetVec().x / Distance() * i, OffsetVec().y / Distance() * i);
    }

    public bool PathEquals(Vec2Path a)
    {
        // Paths with a missing endpoint never compare equal, even to each other.
        if (this.IsNull() || a.IsNull())
            return false;
        return Vec2.Vec2Equal(this.from, a.from) && Vec2.Vec2Equal(this.to, a.to);
    }

    public override string ToString()
    {
        return "start:"+this.from.ToString()+" end:"+this.to.ToString();
    }
}
