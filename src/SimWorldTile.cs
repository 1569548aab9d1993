/// <summary>
/// Platform tile that sinks and tints blue while a player reports standing on it, and eases back
/// once they leave. The stand flag must be re-reported every frame.
/// </summary>
public class SimWorldTile : WorldTile
{
    protected bool _playerOnTile;
    protected float _onTilePer;

    //PUBLIC FUNCTIONS

    //Constructor
    public SimWorldTile(TILE_TYPE pType, TILE_COLLISION pColType, float pWidth, float pHeight, float pOffsetY, float pThickness, ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
        : base(pType, pColType, pWidth, pHeight, pOffsetY, pThickness, asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, true)
    {
        _playerOnTile = false;
        _onTilePer = 0;
    }

    //Destructor
    public override void dispose()
    {
        //Dispose normally
        base.dispose();
    }

    //A player is reporting they're on top of this platform, are they?
    public override void playerOnTile(Player player)
    {
        //Mark that a player is on this tile. It will move down.
        _playerOnTile = true;

        //Flag
        if (_type == TILE_TYPE.GAP_PLATFORM)
        {
            // Only gap platforms bounce the player; other tile types just sink.
            player.bounce();
        }
    }

    public override void update(float dt)
    {
        //If true, move
        if (_playerOnTile)
        {
            // Sinks at 5 per second and recovers at 2 per second, so the full drop takes 0.2s and
            // the return 0.5s.
            _onTilePer += dt * 5.0f;
        }
        else
        {
            _onTilePer -= dt * 2.0f;
        }

        //Clamp
        if (_onTilePer > 1.0f)
        {
            _onTilePer = 1.0f;
        }
        // Both ends are clamped so a long frame cannot push the offset or tint past their limits.
        if (_onTilePer < 0.0f)
        {
            _onTilePer = 0.0f;
        }

        //Move and transition to white
        renderOffsetY = _onTilePer * -5.0f;
        // Red and green run from 1.0 at rest down to 0.75 when fully sunk. At 0.5 the value is
        // 0.875. Blue stays at 1, so the tile turns bluish.
        float temp = (1.0f - _onTilePer) * 0.25f + 0.75f;
        setColor(temp, temp, 1.0f);

        //Reset for the next frame
        _playerOnTile = false;

        //Update normally
        base.update(dt);
    }
}
