/*
 * Models a 2D segment from p0 to p1 and caches its direction vector, unit normal, slope,
 * y-intercept and length. Every mutator on the line writes the endpoints and then calls
 * _calcProperties, so the cached values stay in step. Changing the points returned by p0 or p1
 * directly leaves the cache stale until recalculate is called. z is carried in the endpoints but
 * ignored by the derived values, and normal and vector return the live cached instances.
 */
using System;
using UnityEngine;

[Serializable()]
public class WMLine
{
    private WMPoint _p0;
    private WMPoint _p1;
	
	private WMPoint _normal;
	private WMPoint _vector;
	/// <summary>
	/// Holds the same p1 minus p0 difference as _vector and serves as the per-axis divisor in
	/// testPointSegmentIntercept.
	/// </summary>
	private WMPoint _parametricDenom;
	private float _slope;
	private float _yIntercept;
	private float _length;
	
	private float _inverseDeterminate;
	/// <summary>
	/// Per-axis parameters from the last testPointSegmentIntercept call, kept for its debug output.
	/// </summary>
	private float _xSegmentResult;
	private float _ySegmentResult;
	
	
	public WMLine(float pX0=0, float pY0=0, float pX1=0, float pY1=0) {
		// The point objects must exist before toFloats, because toFloats and _calcProperties write
		// into them rather than replacing them.
		this._p0 = new WMPoint(0,0,0);
		this._p1 = new WMPoint(0,0,0);
		this._normal = new WMPoint(0,0,0);
		this._vector = new WMPoint(0,0,0);
		this._parametricDenom = new WMPoint(0,0,0);
		
        toFloats(pX0, pY0, pX1, pY1);
		_calcProperties();
	}

	public void dispose() {
		this._p0 = null;
		this._p1 = null;
		
		this._normal = null;
		this._vector = null;
		this._parametricDenom = null;
	}
	
    public WMPoint p0 { get { return this._p0; } }
    public WMPoint p1 { get { return this._p1; } }
	
	public float slope { get { return this._slope; } }
	public float yIntercept { get { return this._yIntercept; } }
	
	public WMPoint normal { get { return this._normal; } }
	public WMPoint vector { get { return this._vector; } }
	public WMPoint center { get { return new WMPoint(this._p0.x + this._vector.x / 2.0f, this._p0.y + this._vector.y / 2.0f, 0.0f); } }
	public float centerX { get { return (this._p0.x + this._vector.x / 2.0f); } }
	public float centerY { get { return (this._p0.y + this._vector.y / 2.0f); } }
	
	public WMPoint parametricDenom { get { return this._parametricDenom; } }
	
	
	public float length {
        get { return this._length; }
		// Scales the vector about p0 by value over the current length: for (0,0) to (3,4) and a
		// new length of 10 the ratio is 2 and p1 becomes (6,8). A zero-length line has no
		// direction, so it is left unchanged, and a negative value puts p1 on the other side of
		// p0.
		set {
			if (this.length == 0) {
				return;
			}
            this._p1.to(this._p0.x + this._vector.x * (value/this.length), this._p0.y + this._vector.y * (value/this.length), 0.0f);
            this._calcProperties();
		}
	}
	
	public void recalculate()
	{
		this._calcProperties();
	}
	
	/// <summary>
	/// t is a fraction of the segment: 0 gives p0, 1 gives p1, 0.5 the midpoint, and values outside
	/// 0 to 1 extend beyond the ends.
	/// </summary>
	public WMPoint getPointAtT(float t)
	{
        return new WMPoint(this.p0.x + this._vector.x * t, this.p0.y + this._vector.y * t, 0.0f);
	}
	
    public bool equals(WMLine pLine)
	{
        // Endpoints are compared exactly and in order, so a line and its flipped copy are not
        // equal.
        return pLine.p0.equals(this.p0) && pLine.p1.equals(this.p1);
	}
	
	public void flip()
	{
        // p0 is copied first because toPoint overwrites p0 before p1 reads from it.
        WMPoint swap = this._p0.copy();
        this._p0.toPoint(this._p1);
        this._p1.toPoint(swap);
        swap = null;

		this._calcProperties();
	}
	
	/// <summary>
	/// Rounds both endpoints to three decimals and refreshes the cached values from the rounded
	/// coordinates.
	/// </summary>
	public void clean() {
        this._p0.clean();
        this._p1.clean();
		this._calcProperties();
	}
	
	public WMLine copy()
	{
		// The copy gets its own point instances, since to copies coordinates into them.
		return new WMLine(0,0,0,0).to(this._p0, this._p1);
	}
	
    public WMLine to(WMPoint tp0, WMPoint tp1)
    {
        this._p0.toPoint(tp0);
        this._p1.toPoint(tp1);
        this._calcProperties();
        return this;
    }

    public WMLine toLine(WMLine pLine)
    {
        this._p0.toPoint(pLine.p0);
        this._p1.toPoint(pLine.p1);
        this._calcProperties();
        return this;
	}
	
	public WMLine toFloats(float p0x, float p0y, float p1x, float p1y) {
        this._p0.to(p0x, p0y);
        this._p1.to(p1x, p1y);
		this._calcProperties();
        return this;
	}
	
	public WMLine originTo(float pX, float pY, float pZ=0) {
        this._p0.to(pX, pY, pZ);
        this._calcProperties();
        return this;
	}

    public void originToPoint(WMPoint pPoint) {
        this._p0.toPoint(pPoint);
        this._calcProperties();
    }
	
	public void endTo(float pX, float pY, float pZ=0) {
        this._p1.to(pX, pY, pZ);
        this._calcProperties();
	}

    public void endToPoint(WMPoint pPoint) {
        this._p1.toPoint(pPoint);
        this._calcProperties();
    }
	
	public void rotate(float pAngle) {
		// Rotates the direction by pAngle degrees about p0 and rebuilds p1 as p0 plus the rotated
		// vector, so p0 stays fixed and the length is kept.
		this._vector.rotate(pAngle);
		this._p1.toPoint(this._p0.addPointCopy(this._vector));
		this._calcProperties();
	}
	
	public void rotateTo(float pAngle) {
		// Sets the absolute direction to pAngle degrees, measured as WMPoint.angle does, keeping
		// p0 fixed.
		this._vector.rotateTo(pAngle);
		this._p1.toPoint(this._p0.addPointCopy(this._vector));
		this._calcProperties();
	}
	
	/// <summary>
	/// Moves p0 pDist units away from p1 along the line: for (0,0) to (3,4), shiftOrigin(5) moves
	/// p0 to (-3,-4) and length becomes 10. A negative pDist moves p0 toward p1, and a zero pDist
	/// gives a zero offset through the WMPoint length setter.
	/// </summary>
	public void shiftOrigin(float pDist) {
        WMPoint v = this._vector.reverseCopy();
        v.length = pDist;
        this._p0.addPoint(v);

        v = null;
        this._calcProperties();
    }

    public void shiftEnd(float pDist) {
        // Goes through the length setter, so p0 stays fixed and a zero-length line is left
        // unchanged.
        this.length += pDist;
    }
	
	private void _calcProperties() {
        // Length is rounded to three decimals, and the length setter divides by this rounded
        // value.
        this._length = Mathf.Round(Mathf.Sqrt((this._p0.x-this._p1.x)*(this._p0.x-this._p1.x) + (this._p0.y-this._p1.y)*(this._p0.y-this._p1.y)) * 1000) / 1000;
        this._vector.to(this.p1.x - this.p0.x, this.p1.y - this.p0.y, 0);
		
        // A vertical line divides by zero here, so its slope is replaced by 100000 before the
        // y-intercept is derived from it.
        this._slope = _vector.y / _vector.x;
        if (this.vector.x == 0) {
			this._slope = 100000;
		}
		
        this._yIntercept = p0.y - this._slope * p0.x;
		
        this._parametricDenom.to(this._p1.x - this._p0.x, this._p1.y - this._p0.y, 0);
        // The normal is the vector turned to (y, -x) and scaled to unit length; for (0,0) to (3,4)
        // it is (0.8, -0.6). A zero-length line leaves a zero normal, since normalize skips zero
        // length.
        this._vector.pseudoCross(this._normal);
        this._normal.normalize();
    }
	
	public float testLineDot(WMLine pLine) {
		// Dot product of this direction with pLine's unit normal: zero when the lines are
		// parallel, and its sign tells whether this line heads toward the side pLine's normal
		// points to.
		return _vector.dot(pLine.normal);
	}
	
	public WMLine projectOntoLine(WMLine pLine) {
		// The signed part of pLine along the normal is removed from its end, leaving only the part
		// of pLine along this line.
		float b = pLine.vector.dot(this._normal);
		// Example: against the line (0,0) to (1,0), whose normal is (0,-1), pLine (0,0) to (2,3)
		// gives b = -3 and the result runs from (0,0) to (2,0).
		return new WMLine().to(pLine.p0, new WMPoint(pLine.p1.x - this._normal.x * b, pLine.p1.y - this._normal.y * b, pLine.p1.z));
	}
	
	public bool testPointSegmentIntercept(WMPoint pPoint, bool pDebug=false) {
        // Each axis gives the parameter t at which the segment reaches the point's coordinate; an
        // axis along which the segment does not change yields 0, which passes the range test.
        this._xSegmentResult = this._parametricDenom.x == 0 ? 0 : (pPoint.x - this.p0.x) / this._parametricDenom.x;
        this._ySegmentResult = this._parametricDenom.y == 0 ? 0 : (pPoint.y - this.p0.y) / this._parametricDenom.y;

        if (pDebug) {
            Debug.Log("Seg : " + this._xSegmentResult + " , " + this._ySegmentResult);
        }

        // The two parameters are range-checked but not compared with each other, so any point in
        // the segment's bounding box passes: for (0,0) to (4,2), (2,1) gives 0.5 and 0.5 and (2,0)
        // gives 0.5 and 0, both true.
        if (this._xSegmentResult >= 0 && this._xSegmentResult <= 1 && this._ySegmentResult >= 0 && this._ySegmentResult <= 1) {
            return true;
        }

        return false;
	}

    public override string ToString() {
        return "[SolterexLine] { (" + this._p0.x + ", " + this._p0.y + ", " + this._p0.z + ") ~> (" + this._p1.x + ", " + this._p1.y + ", " + this._p1.z + ") / Len: " + this._length + " ) }";
    }
}
