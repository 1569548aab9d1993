/*
 * Axis-aligned rectangle stored as x, y, width and height, with top at y and bottom at y + height.
 * Edge and center setters move the rectangle while keeping its size; setting right to 20 on a
 * width of 5 makes x 15. Overlap tests treat shared edges as not intersecting, while the contains
 * tests include points on the edges.
 */
using UnityEngine;

public class WMRect
{
	protected float _x;
	protected float _y;
	protected float _width;
	protected float _height;
	
	public WMRect(float pX=0, float pY=0, float pWidth=0, float pHeight=0)
	{
		this._x = pX;
		this._y = pY;
		this._width = pWidth;
		this._height = pHeight;
	}

    public float x { get { return this._x; } set { this._x = value; } }
    public float y { get { return this._y; } set { this._y = value; } }
    public float width { get { return this._width; } set { this._width = value; } }
    public float height { get { return this._height; } set { this._height = value; } }
    public float left { get { return this._x; } set { this._x = value; } }
    public float top { get { return this._y; } set { this._y = value; } }
    public float right { get { return this._x + this._width; } set { this._x = value - this._width; } }
    public float bottom { get { return this._y + this._height; } set { this._y = value - this._height; } }
    public float centerX { get { return this._x + this._width/2; } set { this._x = value - this._width/2; } }
    public float centerY { get { return this._y + this._height/2; } set { this._y = value - this._height/2; } }

    public bool intersects(WMRect pRect) {
        // Strict comparisons: rectangles that only touch along an edge do not intersect.
        return this.left < pRect.right && this.right > pRect.left && this.top < pRect.bottom && this.bottom > pRect.top;
    }

    public WMRect intersection(WMRect pRect) {
        // Non-overlapping rectangles yield an empty rectangle at (0,0).
        WMRect _new = new WMRect(0, 0, 0, 0);
        if (this.intersects(pRect)) {
            _new.x = (this.left > pRect.left) ? this.left : pRect.left;
            _new.y = (this.top > pRect.top) ? this.top : pRect.top;
            // The local named bottom holds the smaller right edge and the one named right the
            // smaller bottom edge; for (0,0,10,10) and (5,5,10,10) the result is (5,5,5,5).
            float bottom = (this.right < pRect.right) ? this.right : pRect.right;
            float right = (this.bottom < pRect.bottom) ? this.bottom : pRect.bottom;
            _new.width = bottom - _new.x;
            _new.height = right - _new.y;
        }
        return _new;
    }

    /// <summary>
    /// Only x and y are tested here; WMRect3D overrides this to include z.
    /// </summary>
    public virtual bool containsWMPoint(WMPoint pPoint) {
        return this.contains(pPoint.x, pPoint.y);
		}

    public virtual bool containsVector3(Vector3 pPoint) {
        return this.contains(pPoint.x, pPoint.y);
		} 
	
	public virtual bool contains(float pX, float pY) {
        // Inclusive on all four edges; with a negative width or height no point is inside.
        return pX >= this._x && pY >= this._y && pX <= this._x + this._width && pY <= this._y + this.height;
    }

    public void toXY(float pX, float pY) {
        this.x = pX;
        this.y = pY;
    }

    public void toWH(float pW, float pH) {
        this.width = pW;
        this.height = pH;
    }

    public void toXYWH(float pX, float pY, float pW, float pH) {
        this.toXY(pX, pY);
        this.toWH(pW, pH);
    }
	
	public override string ToString() {
        return "[WMRect] { x: " + this._x + " y: " + this._y + " w: " + this._width + " h: " + this._height + " }";
	}
}
