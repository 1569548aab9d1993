/*
 * Plain holder for one pickup's x, y, PICKUP_TYPE and optional ASSET, filled by its constructor.
 */
#region Using Statements
#endregion

public class SetpiecePickupData
{
    public float x;
    public float y;
    public PICKUP_TYPE type;
    public ASSET asset;

    #region Constructor

    public SetpiecePickupData(float x, float y, PICKUP_TYPE type, ASSET asset = ASSET.NONE)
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
