/*
 * Plain holder for one obstacle's x, y, OBSTACLE_TYPE and optional ASSET, filled by its
 * constructor.
 */
#region Using Statements
#endregion

public class SetpieceObstacleData
{
    public float x;
    public float y;
    public OBSTACLE_TYPE type;
    public ASSET asset;

    #region Constructor

    public SetpieceObstacleData(float x, float y, OBSTACLE_TYPE type, ASSET asset = ASSET.NONE)
    {
        this.x = x;
        this.y = y;
        this.type = type;
        this.asset = asset;
    }

    public void dispose()
    {
    }
    #endregion
}
