/*
 * Builds an end setpiece with a pillar landmark, ground and crater tiles, and twenty Flickorax
 * elements stacked in a column. Update counts a two-unit timer down by dt, and when it runs out it
 * gives every Flickorax a random target.
 */
using UnityEngine;

public class CalpurniaEndNest : BaseEndSetPiece
{
    protected Flickorax[] _rax;
    
    protected float timer = 0.0f;

    protected bool raxTargetSet = false;

    public CalpurniaEndNest() : base(0)
    {
        _landmark = addElement<Element>(new Element(ASSET.calpurnia_pillar_1, string.Empty, 294f, -90f, 50, 0, 0, 0, 1));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_1, string.Empty, 0, 30));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_2, string.Empty, 255f, 30));

        // The crater tile is 512 wide at offset 637.5, which breaks the 255 step of the tiles
        // before it.
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 512f, 0, 8, 100, ASSET.calpurnia_craters_tile, string.Empty, 637.5f, 8));

        _rax = new Flickorax[20];

        for (int i = 0; i < _rax.Length; i++)
        {
            // All share x 765. Their y climbs by 50 from 100 to 1050, and the fifth argument
            // climbs from 20 to 39.
            _rax[i] = addElement<Flickorax>(new Flickorax(ASSET.NONE, "flickorax", 765f, 100 + (i * 50), 20 + (i * 1), 0, 0, 0, 1, 0, 0, 0, true));
        }

        raxTargetSet = false;

        timer = 2.0f;
    }

    public override void update(float dt)
    {
        base.update(dt);

        if (timer > 0)
        {
            timer -= dt;

            // This holds only on the frame the timer crosses zero. After that the outer check
            // fails, so targets are set once.
            if (timer <= 0 && raxTargetSet == false)
            {
                UnityEngine.Debug.Log("SET RAX TARGET");
                raxTargetSet = true;

                for (int i = 0; i < _rax.Length; i++)
                {
                    // Random.value is in [0, 1], so x lands in [-100, 100] and y in [-1100, -900].
                    _rax[i].target.x = UnityEngine.Random.value * 200 - 100;
                    _rax[i].target.y = UnityEngine.Random.value * 200 - 100 - 1000f;
                }


            }
        }
    }

    public override void dispose()
    {
        base.dispose();

        // Update reads _rax, so it must not run after dispose.
        _rax = null;
    }
}
