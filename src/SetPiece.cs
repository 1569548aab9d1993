/*
 * Groups world tiles into one composite tile. addWorldTile attaches each child, recomputes the
 * combined left, right and width bounds, and records the leftmost and rightmost children. Floor
 * and ceiling queries convert world coordinates into the piece's local space and ask each child
 * whose horizontal span contains the point. The piece also holds pickup and obstacle data lists
 * for callers to read, a spawn distance, a spawned flag and specialUpdate, a per-player hook that
 * subclasses override.
 */
#region Using Statements

using UnityEngine;
using System.Collections.Generic;

#endregion

public class SetPiece : WorldTile
{
    #region Vars

    public float spawnDist;
    public bool spawned;
    #endregion

    #region Datas

    protected List<SetpiecePickupData> _pickups;
    protected List<SetpieceObstacleData> _obstacles;
    protected List<WorldTile> _tiles;

    protected WorldTile _startTile;
    protected WorldTile _endTile;
    #endregion


    #region Init functions

    /** Constructor */
    public SetPiece(float spawnDistance = 0)
        : base(
        TILE_TYPE.SET_PIECE, TILE_COLLISION.SET_PIECE,
        0, 0, 0, 0,
        ASSET.NONE, "setpiece", 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, true)
    {
        spawnDist = spawnDistance;
        _tiles = new List<WorldTile>();
        _pickups = new List<SetpiecePickupData>();
        _obstacles = new List<SetpieceObstacleData>();
        spawned = false;
        _thickness = 25;
        renderable.visible = false; 

        render();
    }

    protected void addWorldTile(WorldTile newTile)
    {
        _tiles.Add(newTile);
        addElement(newTile);
        // Bounds are rebuilt from all tiles on every add. Strict comparisons let an earlier tile
        // keep the start or end role on a tie, and the sentinels assume tiles lie within a million
        // units of the origin.
        float leftMost = 1000000;
        float rightMost = -1000000;
        foreach (WorldTile tile in _tiles)
        {
            if (tile.pos.x + tile.leftX < leftMost)
            {
                leftMost = tile.pos.x + tile.leftX;
                _startTile = tile;
            }
            if (tile.pos.x + tile.rightX > rightMost)
            {
                rightMost = tile.pos.x + tile.rightX;
                _endTile = tile;
            }
        }
        // Example: a tile at x 0 spanning -50..50 and one at x 200 spanning -50..50 give leftX
        // -50, rightX 250 and width 300.
        _leftX = leftMost;
        _rightX = rightMost;
        _width = rightMost - leftMost;
    }
   
    #endregion

    #region Getters

    public List<WorldTile> tiles
    {
        get { return _tiles; }
    }

    public List<SetpiecePickupData> pickups
    {
        get { return _pickups; }
    }

    public List<SetpieceObstacleData> obstacles
    {
        get { return _obstacles; }
    }
    #endregion

    #region Dispose

    /// <summary>
    /// After dispose _tiles is null, so addWorldTile, getFloor and getCeiling must not be called
    /// again.
    /// </summary>
    public override void dispose()
    {
        base.dispose();
        _tiles.Clear();
        _tiles = null;

        _endTile = null;
        _startTile = null;
    }

    #endregion

    /// <summary>
    /// Stacks the piece's height, less _offsetY, on its y. When a rightmost child exists, that
    /// child's endY is added on top.
    /// </summary>
    public override float endY
    {
        get
        {
            if (_endTile != null)
            {
                return pos.y - _offsetY + _height + _endTile.endY;
            }
            return pos.y - _offsetY + _height;
        }
    }

    /// <summary>
    /// Maps x to a fraction across the piece, treating pos.x as its center: with pos.x 100 and
    /// width 200, x 0 gives 0, x 100 gives 0.5 and x 200 gives 1.
    /// </summary>
    public override float getTileProgress(float x)
    {
        return (x - (pos.x - _width * 0.5f)) / _width;
    }

    public override float getFloor(float x, float y)
    {
        // Among tiles whose span strictly contains the local x, this keeps the smallest floor
        // value that is at most 0. Platforms count only when their floor exceeds local y by more
        // than 40; other tiles count only while local y is below floor plus thickness. The result
        // is shifted back by pos.y - _offsetY + _height, and 0 is returned when no tile qualifies.
        bool foundFloor = false;
        float floorHeight = 0;
        float curHeight = 0;
        float tmpX = x - pos.x;
        float tmpY = y - pos.y;
        foreach (WorldTile tile in _tiles)
        {
            if (tmpX > tile.pos.x + tile.leftX
                && tmpX < tile.pos.x + tile.rightX)
            {
                curHeight = tile.getFloor(tmpX, tmpY);
                if (tile.colType == TILE_COLLISION.PLATFORM)
                {
                    if (curHeight <= floorHeight
                    && curHeight > tmpY + 40)
                    {
                        floorHeight = curHeight;
                        foundFloor = true;
                    }
                }
                else
                {
                    if (curHeight <= floorHeight
                    && tmpY < curHeight + tile.thickness)
                    {
                        floorHeight = curHeight;
                        foundFloor = true;
                    }
                }
            }
        }
        return foundFloor ? pos.y - _offsetY + _height + floorHeight : 0;
    }

    /// <summary>
    /// Y Level that of the lowest ceiling the player should be looking to collide under
    /// </summary>
    /// <param name="x">Player's x position</param>
    /// <param name="y">Player's y position</param>
    /// <returns></returns>
    public virtual float getCeiling(float x, float y)
    {
        // Starting at negative infinity lets the first qualifying tile set the ceiling. A tile
        // qualifies if it is not a platform and its floor value is below the local y; the highest
        // floor plus thickness among these wins. Only pos.y is added back, and with no match the
        // result stays negative infinity.
        float ceilingHeight = float.NegativeInfinity;
        float closestHeight = 10000;
        float curHeight = 0;
        bool foundFloor = false;
        float tmpX = x - pos.x;
        float tmpY = y - pos.y;
        foreach (WorldTile tile in _tiles)
        {
            if (tmpX > tile.pos.x + tile.leftX
                && tmpX < tile.pos.x + tile.rightX)
            {
                curHeight = tile.getFloor(tmpX, tmpY);
                if (tile.endY < closestHeight)
                {
                    closestHeight = tile.endY;
                }
                if (tile.colType != TILE_COLLISION.PLATFORM
                && tmpY > curHeight
                && curHeight + tile.thickness > ceilingHeight)
                {
                    ceilingHeight = curHeight + tile.thickness;
                    foundFloor = true;
                }
            }
        }
        return pos.y + ceilingHeight;
    }

    public override void update(float dt)
    {
        base.update(dt);
    }

    /// <summary>
    /// Performs a special operation to individual set pieces
    /// </summary>
    /// <param name="pPlayer"></param>
    public virtual void specialUpdate(Player pPlayer)
    {
    }
}
