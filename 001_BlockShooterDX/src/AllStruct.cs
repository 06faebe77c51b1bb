/*
 * Simple mutable value holders and one angle helper: Point and FloatPoint carry integer and float
 * coordinates, Rectangle adds a size and a derived center, and MathHelper converts degrees to
 * radians.
 */
using System;

/// <summary>
/// 自分で作った構造体を載せる
/// </summary>
public class Point
{
    public Point(int x, int y)
    {
        this.X = x;
        this.Y = y;
    }

    public int X { get; set; }
    public int Y { get; set; }
}

public class FloatPoint
{
    public FloatPoint(float x, float y)
    {
        this.X = x;
        this.Y = y;
    }

    public float X { get; set; }
    public float Y { get; set; }
}

public class Rectangle
{
    public Rectangle(int x, int y, int width, int height)
    {
        this.X = x;
        this.Y = y;
        this.Width = width;
        this.Height = height;
    }

    public Point Center
    {
        get
        {
            // Integer division rounds odd sizes down, e.g. X=10 and Width=5 give a center X of
            // 10+2=12.
            return new Point(this.X + (this.Width / 2), this.Y + (this.Height / 2));
        }
    }

    public int X { get; set; }
    public int Y { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
}

/// <summary>
/// よくある算数クラス（といってもちょっとしたメソッドしかないけど）
/// </summary>
public static class MathHelper
{
    public static double ToRadians(int angle)
    {
        // Dividing by 180.0 forces floating-point math, so 90 gives 0.5*π instead of 0 from
        // integer division.
        return ((angle / 180.0) * Math.PI);
    }
}
