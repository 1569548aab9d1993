/*
 * Extends WMRect with a z position and a depth, front at z and back at z + depth, whose setters
 * move the box while keeping its depth in the same way as the 2D edges.
 */
using UnityEngine;

/// <summary>
/// contains, intersects and intersection are inherited unchanged, so they compare only x and y and
/// ignore z and depth.
/// </summary>
public class WMRect3D : WMRect
{
	protected float _z;
	protected float _depth;
	
	public WMRect3D(float pX=0, float pY=0, float pZ=0,  float pWidth=0, float pHeight=0, float pDepth=0) : base(pX, pY, pWidth, pHeight)
	{
		this._z = pZ;
		this._depth = pDepth;
	}

    public float z { get { return this._z; } set { this._z = value; } }
    public float depth { get { return this._depth; } set { this._depth = value; } }
    public float front { get { return this._z; } set { this._z = value; } }
    public float back { get { return this._z + this._depth; } set { this._z = value - this._depth; } }
    public float centerZ { get { return this._z + this._depth / 2; } set { this._z = value - this._depth / 2; } }

    /// <summary>
    /// Inclusive on all six faces: for z 0 and depth 10, a point at z 10 is inside and one at z
    /// 10.1 is not.
    /// </summary>
    public override bool containsWMPoint(WMPoint pPoint) {
        return pPoint.x >= this._x && pPoint.y >= this._y && pPoint.x <= this._x + this._width && pPoint.y <= this._y + this.height && pPoint.z >= this._z && pPoint.z <= this._z + this.depth;
    }

    /// <summary>
    /// Same six-face test as containsWMPoint, taking a Vector3.
    /// </summary>
    public override bool containsVector3(Vector3 pPoint) {
        return pPoint.x >= this._x && pPoint.y >= this._y && pPoint.x <= this._x + this._width && pPoint.y <= this._y + this.height && pPoint.z >= this._z && pPoint.z <= this._z + this.depth;
    }
	
	public void toXYZ(float pX, float pY, float pZ) {
        // Routes through the 2D setters so x and y are set the same way as in WMRect.
        this.toXY(pX, pY);
        this.z = pZ;
	}
	
	public void toWHD(float pW, float pH, float pD) {
        this.toWH(pW, pH);
        this.depth = pD;
	}
	
	public void toXYZWHD(float pX, float pY, float pZ, float pW, float pH, float pD) {
        this.toXYZ(pX, pY, pZ);
        this.toWHD(pW, pH, pD);
	}
	
	public override string ToString() {
        return "[WMRect3D] { x: " + this._x + " y: " + this._y + " z: " + this._z + " w: " + this._width + " h: " + this._height + " d: " + this._depth + " }";
	}
}
