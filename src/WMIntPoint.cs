/*
 * Holds a serializable pair of integer coordinates and converts them to a float Vector2 on demand.
 */
using UnityEngine;
using System;

[Serializable()]
public struct WMIntPoint
{
	public int x;
	public int y;

	public WMIntPoint(int pX = 0, int pY = 0)
	{
		this.x = pX;
		this.y = pY;
	}

    public Vector2 vector2 { get { return new Vector2(this.x, this.y); } }
}
