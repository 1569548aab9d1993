/*
 * Represents a 3D point or vector whose coordinates, cached length and dirty flag live in the
 * WMData property store through getFloat, setFloat, getBool and setBool. Most mutators write the
 * coordinates and then refresh the cached length with calculateLength, while the Copy methods
 * return new points and leave this one unchanged. The constructor, multiply and divide round to
 * three decimals; to, addTo and subtract do not. Any mutation reported to _onMutate, other than of
 * dirty itself, raises the dirty flag, which WMCamera reads to decide whether to move its
 * transform.
 */
using System;
using UnityEngine;

[Serializable()]
public class WMPoint : WMData<PROPERTY>
{
    private float _x { get { return this.getFloat(PROPERTY.x); } set { this.setFloat(PROPERTY.x, value); } }
    private float _y { get { return this.getFloat(PROPERTY.y); } set { this.setFloat(PROPERTY.y, value); } }
    private float _z { get { return this.getFloat(PROPERTY.z); } set { this.setFloat(PROPERTY.z, value); } }
    /// <summary>
    /// Cached magnitude; the public x, y and z setters do not refresh it, so code that assigns them
    /// directly must call calculateLength before relying on length, normalize or resizing.
    /// </summary>
    private float _length { get { return this.getFloat(PROPERTY.length); } set { this.setFloat(PROPERTY.length, value); } }

    public float x { get { return this._x; } set { this._x = value; } }
    public float y { get { return this._y; } set { this._y = value; } }
    public float z { get { return this._z; } set { this._z = value; } }

    /// <summary>
    /// Direction in the xy plane in degrees, from -180 to 180, with 0 along +x and 90 along +y.
    /// </summary>
    public float angle { get { return Mathf.Atan2(this.y, this.x) * 180 / Mathf.PI; } }
    public bool dirty { get { return this.getBool(PROPERTY.dirty); } set { this.setBool(PROPERTY.dirty, value); } }
	
	public WMPoint(float pX=0, float pY=0, float pZ=0)
	{
        this._x = pX;
        this._y = pY;
        this._z = pZ;
        // dirty starts true so a new point counts as changed on its first check.
        this.dirty = true;

		this.clean();
        this.calculateLength();
	}

	public WMPoint clean() 
	{
        // Rounds to three decimals, so 1.23456 becomes 1.235; the cached length is not refreshed
        // here, so callers in this class run calculateLength afterwards.
        this._x = Mathf.Round(_x * 1000) / 1000;
        this._y = Mathf.Round(_y * 1000) / 1000;
        this._z = Mathf.Round(_z * 1000) / 1000;
		return this;
	}
	
    public WMPoint to(float pX, float pY, float pZ=0)
    {
        this._x = pX;
        this._y = pY;
        this._z = pZ;
        this.calculateLength();
        return this;
    }

    public WMPoint toPoint(WMPoint pPoint)
    {
        this._x = pPoint.x;
        this._y = pPoint.y;
        this._z = pPoint.z;
        this.calculateLength();
        return this;
    }

    public WMPoint toVector3(Vector3 pPoint)
    {
        this._x = pPoint.x;
        this._y = pPoint.y;
        this._z = pPoint.z;
        this.calculateLength();
        return this;
    }

    public Vector3 vector3 {get{return new Vector3(this._x, this._y, this._z);}}

    public WMPoint addTo(float pX, float pY, float pZ=0)
    {
        this._x += pX;
        this._y += pY;
        this._z += pZ;

        this.calculateLength();
        return this;
    }

    public WMPoint addVector3(Vector3 pVec)
    {
        this._x += pVec.x;
        this._y += pVec.y;
        this._z += pVec.z;
        
		this.calculateLength();
        return this;
    }

    public WMPoint addPoint(WMPoint pPoint)
    {
        this.addTo(pPoint.x, pPoint.y, pPoint.z);
        return this;
    }

    public WMPoint addCopy(float pX, float pY, float pZ=0)
    {
        return new WMPoint(this._x + pX, this._y + pY, this._z + pZ);
    }

    public WMPoint addPointCopy(WMPoint pPoint)
    {
        return this.addCopy(pPoint.x, pPoint.y, pPoint.z);
    }

    public WMPoint subtract(float pX, float pY, float pZ=0)
    {
        this._x -= pX;
        this._y -= pY;
        this._z -= pZ;
        
		this.calculateLength();
        return this;
    }
	
	public WMPoint subtractPoint(WMPoint pPoint)
	{
        this.subtract(pPoint.x, pPoint.y, pPoint.z);
		return this;
	}
	
	public WMPoint subtractCopy(float pX, float pY, float pZ=0)
	{
        return new WMPoint(this._x - pX, this._y - pY, this._z - pZ);
	}
	
	public WMPoint subtractPointCopy(WMPoint pPoint)
	{
        return this.subtractCopy(pPoint.x, pPoint.y, pPoint.z);
	}
	
	public WMPoint multiply(float pScalar)
	{
        this._x *= pScalar;
        this._y *= pScalar;
        this._z *= pScalar;
        this.clean();
		this.calculateLength();
		return this;
	}
	
	public WMPoint multiplyCopy(float pScalar)
	{
        return new WMPoint(this._x * pScalar, this._y * pScalar, this._z * pScalar);
	}
	
	public WMPoint divide(float pScalar)
	{
        this._x /= pScalar;
        this._y /= pScalar;
        this._z /= pScalar;
		this.clean();
		this.calculateLength();
		return this;
	}
	
	public WMPoint divideCopy(float pScalar)
	{
        return new WMPoint(this._x / pScalar, this._y / pScalar, this._z / pScalar);
	}
	
	public WMPoint reverse()
	{
        // Negation keeps the magnitude, so the cached length stays valid.
        this._x = -this._x;
        this._y = -this._y;
        this._z = -this._z;
		return this;
	}
	
	public WMPoint copy()
	{
		return new WMPoint(_x, _y, _z);
	}
    
	public WMPoint copyAndResize(float pLen)
	{
		// For (3,4) and pLen 10 the factor is 2, giving (6,8); a zero target or a zero-length
		// source gives (0,0,0).
		if (pLen==0 || this._length==0) {
            return new WMPoint(0, 0, 0);
		}
        return this.multiplyCopy(pLen / this._length);
    }
	
	public bool equals(WMPoint pPoint)
	{
        // Exact float comparison, so values that differ only by rounding are not equal.
        return this._x == pPoint.x && this._y == pPoint.y && this._z == pPoint.z;
	}
	
	public bool equalsNumber(float pX, float pY) {
        return this._x == pX && this._y == pY;
	}

    public bool equalsNumber(float pX, float pY, float pZ) {
        return this._x == pX && this._y == pY && this._z == pZ;
    }
	
	public float length {
		get {return this._length;}
		set {
            // Scaling needs a direction, so a zero vector or zero target collapses to (0,0,0);
            // otherwise (3,4) set to 10 is multiplied by 2 into (6,8). multiply also rounds, and a
            // negative value reverses the direction.
            if (this._length == 0 || value == 0) {
				this.to(0,0,0);
				return;
			}
            this.multiply(value/this.length);
		}
	}
	
	public WMPoint reverseCopy()
	{
        return new WMPoint(this._x * -1, this._y * -1, this._z * -1);
    }
    
	public WMPoint normalize()
	{
        if (this._length == 0) {
            return this;
        }
		
        // Divides by the cached length, so it relies on that cache being current.
        this._x = this._x / this._length;
        this._y = this._y / this._length;
        this._z = this._z / this._length;

        this.calculateLength();
        return this;
    }
	
	public WMPoint normalizeTo(float pLen)
	{
        this.length = pLen;
        return this;
    }
	
	public WMPoint normalizeCopy()
	{
        if (this._length == 0) {
            return new WMPoint(0, 0, 0);
        }

        return new WMPoint(this._x / this._length, this._y / this._length, this._z / this._length);
    }
	
	public void pseudoCross(WMPoint pPoint)
	{
        // Writes this vector turned a quarter turn clockwise in the xy plane into pPoint and
        // leaves this point unchanged: (3,4) becomes (4,-3).
        pPoint.to(this._y, -this._x , this._z);
	}
	
	public WMPoint calculateLength()
	{
        _length = Mathf.Sqrt(this._x * this._x + this._y * this._y + this._z * this._z);
        return this;
    }
	
	public void rotate(float pAngle)
	{
		// Rotates counter-clockwise by pAngle degrees; both new values come from the original x
		// and y before either is assigned, and z is untouched. Rotating (1,0) by 90 gives about
		// (0,1).
		pAngle = pAngle * (Mathf.PI/180);
        float cos = x * Mathf.Cos(pAngle) - y * Mathf.Sin(pAngle);
        float sin = y * Mathf.Cos(pAngle) + x * Mathf.Sin(pAngle);
        x = cos;
        y = sin;
	}
	
	public void rotateTo(float pAngle)
	{
		// Rotates by the difference between the target and the current angle, so the result points
		// at pAngle degrees.
		this.rotate(pAngle-this.angle);
	}
	
	public float getAngleBetween(WMPoint pPoint) 
	{
		// Returns the unsigned angle from 0 to 180 degrees with an x and y dot product;
		// zero-length inputs return 0, and the clamp keeps float rounding from pushing Acos
		// outside its domain.
		if (pPoint.length==0 || this.length==0) {
			return 0;
		}
		return 180/Mathf.PI * Mathf.Acos(Mathf.Clamp((pPoint.x*x + pPoint.y*y)/(pPoint.length*length), -1f, 1f));
	}
	
	public float dot(WMPoint pVector)
	{
		// Two-dimensional dot product: z is ignored.
		return x * pVector.x + y * pVector.y;
	}

    public override string ToString() {
        return "[SolterexPoint] { x: " + this._x + " y: " + this._y + " z: " + this._z + " }";
    }

	protected override void _onMutate(PROPERTY pString)
	{
        // Excluding dirty keeps this handler from reacting to its own write to the flag.
        if (pString == PROPERTY.dirty) {
            return;
        }
		this.dirty = true;
	}
}
