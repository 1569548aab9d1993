/*
 * Holds a ground tile's shape and answers floor-height and slope queries for a given x. Its type
 * decides whether getFloor and getAngle treat it as flat or as a ramp. A ramp rises linearly by
 * _height between the rampStart and rampEnd fractions of the width and stays level outside them.
 * Every height is measured from pos.y - _offsetY, so the floor follows the tile's position. reset
 * and playerOnTile are empty virtual hooks for subclasses.
 */
using UnityEngine;

public class WorldTile : Element {


	protected float _width;
	protected float _offsetY;
	protected float _height;
	protected float _thickness;
	protected float _rampStart;
	protected float _rampEnd;
	protected TILE_TYPE _type;
	protected TILE_COLLISION _colType;
	protected float _leftX, _rightX;
	protected bool _isSplitPathTile;
	protected bool _hasSpecialFeature;
	protected bool _needsGroundFill;

	public WorldTile(	TILE_TYPE pType, TILE_COLLISION pColType, float pWidth, float pHeight, float pOffsetY, float pThickness,
						ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0,
	                    float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0, bool groundFill = true) : 
		base (asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ) {
		_thickness = pThickness;
		_type = pType;
		_colType = pColType;
		_height = pHeight;
		_offsetY = pOffsetY;
		_width = pWidth;
		// Tile-local edges fixed from the construction width: a 200-wide tile gives -100 and 100.
		_leftX = -_width * 0.50f;
		_rightX = _width * 0.50f;
		_rampStart = 0.0f;
		// By default the ramp spans the whole tile.
		_rampEnd = 1.0f;
		_needsGroundFill = groundFill;
		_isSplitPathTile = false;
		_hasSpecialFeature = false;
	}

	public override void dispose() {
		base.dispose();
	}

	public virtual void reset() {}

	public bool needsGroundFill {
		get { return _needsGroundFill; }
	}

	public TILE_TYPE type {
		get { return _type; }
	}

	public TILE_COLLISION colType {
		get { return _colType; }
	}

	public float width {
		get { return _width; }
	}

	public float height {
		get { return _height; }
	}

	public float offsetY {
		get { return _offsetY; }
	}

	public float thickness {
		get { return _thickness; }
		set { _thickness = value;}
	}

	public float rampStart {
		get { return _rampStart; }
		set { _rampStart = value;}
	}

	public float rampEnd {
		get { return _rampEnd; }
		set { _rampEnd = value;}
	}

	public float leftX {
		get { return _leftX; }
	}

	public float rightX {
		get { return _rightX; }
	}

	public bool isSplitPathTile {
		get{ return _isSplitPathTile; }
		set{ _isSplitPathTile = value; }
	}

	public bool hasSpecialFeature {
		get{ return _hasSpecialFeature; }
		set{ _hasSpecialFeature = value; }
	}

	//This is to determine where the player can go when above a jump.
 	public virtual float endY {
		get{ 
			// A trick ramp reports its base height; every other type reports base plus _height.
			if (_type == TILE_TYPE.TRICK_RAMP) {
				return pos.y - _offsetY;
			}
			return pos.y - _offsetY + _height;
		}
	}

	public virtual float getTileProgress(float x) {
		// Maps x to a fraction of the width. With pos.x 500 and width 200, x 400 gives 0, 500
		// gives 0.5 and 600 gives 1; results outside 0 to 1 lie off the tile.
		return (x - (pos.x - (_width * 0.5f))) / _width;
	}

	public virtual float getFloor(float x, float y) {
		if (isSlopeUp() || isSlopeDown()) {
			float progress = getTileProgress(x);
			if (progress < rampStart) {
				return pos.y - _offsetY;
			} else if (progress > rampEnd) {
				return pos.y - _offsetY + _height;
			} else {
				// Example: height 100, ramp 0.25 to 0.75, progress 0.5 gives rampProgress 0.5 and
				// a floor 50 above the base. Slope-down types use this same formula.
				float tileLength = rampEnd - rampStart;
				float rampProgress = (progress - rampStart) / tileLength;
				return pos.y - _offsetY + (_height * rampProgress);
			}
		} else {
			// Flat tiles sit at base plus _height across their whole width.
			return pos.y - _offsetY + _height;
		}
	}

	public virtual void playerOnTile(Player player) {}

	public override void update(float dt) {
		base.update(dt);
	}

	public virtual bool isSlopeUp() {
		return _type == TILE_TYPE.SLOPE_UP ||
			_type == TILE_TYPE.GAP_PLATFORM_SLOPE_UP ||
			_type == TILE_TYPE.CLIFF_END_RAMP_LEFT ||
			_type == TILE_TYPE.TRICK_RAMP;
	}

	public virtual bool isSlopeDown() {
		return _type == TILE_TYPE.SLOPE_DOWN ||
			_type == TILE_TYPE.CLIFF_END_RAMP_RIGHT;
	}

	public virtual bool isCliffEnd() {
		return _type == TILE_TYPE.CLIFF_END_LEFT ||
				_type == TILE_TYPE.CLIFF_END_RIGHT ||
				_type == TILE_TYPE.CLIFF_END_RAMP_LEFT ||
				_type == TILE_TYPE.CLIFF_END_RAMP_RIGHT;
	}

	public virtual float getAngle(float x) {
		if (isSlopeUp() || isSlopeDown()) {
			float progress = getTileProgress(x);
			if (progress < rampStart || progress > rampEnd) {
				return 0.0f;
			} else {
				float tileLength = rampEnd - rampStart;
				// 57.2958 converts radians to degrees. A height of 100 over a full-width ramp 200
				// wide gives atan(0.5), about 26.6 degrees.
				return Mathf.Atan2(_height, _width * tileLength) * 57.2958f;
			}
		} else {
			return 0.0f;
		}
	}
}
