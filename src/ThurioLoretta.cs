/*
 * Builds a river end setpiece: three water tiles, a back-water layer, and an iceberg platform
 * carrying a helmet landmark. Each update advances one phase by dt * 3 and uses it to bob the
 * water and iceberg and to rock the water.
 */
using UnityEngine;

public class ThurioLoretta : BaseEndSetPiece
{
    protected WorldTile _iceBerg;
    protected Element _water;
    protected float waterSin;


    public ThurioLoretta() : base(10)
    {
        // This container holds the back-water pieces at x 0, 510 and 980, so they move together.
        // Update recentres it around -130, not the -140 set here.
        _water = this.addElement<Element>(new Element(ASSET.NONE, string.Empty, 0, -140f, 2, 0, 0, 0, 1));
        _water.addElement<Element>(new Element(ASSET.thurio_river_water_start_back));
        _water.addElement<Element>(new Element(ASSET.thurio_river_water_back, string.Empty, (1000 / 2f) + 10));
        _water.addElement<Element>(new Element(ASSET.thurio_river_water_end_back, string.Empty, 1000 - 20));


        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 510f, 0, -14f, 1000, ASSET.thurio_river_water_start, string.Empty, 0, -14f));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 510f, 0, 51f, 1000, ASSET.thurio_river_water_section_1, string.Empty, 510f, 51f));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 510f, 0, -3f, 1000, ASSET.thurio_river_water_end, string.Empty, 1020f, -3f));

        _iceBerg = new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.PLATFORM, 390f, 0, 0, 100, ASSET.thurio_ice_berg, string.Empty, 510f, -120f, 1);

        // The helmet is a child of the iceberg, so it bobs with it.
        _landmark = _iceBerg.addElement<Element>(new Element(ASSET.loretta_spacesuit_helmet, string.Empty, 0, -70f, -1, 0, 0, 0, 1));

        addWorldTile(_iceBerg);

        waterSin = 0;

    }

    public override void update(float dt)
    {
        base.update(dt);

        waterSin += dt * 3;

        if (waterSin > Mathf.PI * 2)
        {
            waterSin -= Mathf.PI * 2;
        }

        // At phase π/2 the water sits at -125 with no tilt and the iceberg at -113.
        _water.pos.y = -130f + Mathf.Sin(waterSin) * (5.0f);
        _water.renderable.rotationZ = Mathf.Cos(waterSin) * 0.1f;

        _iceBerg.pos.y = -120f + Mathf.Sin(waterSin) * (7.0f);
    }

    public override void dispose()
    {
        // Update reads both fields, so it must not run after dispose.
        _iceBerg = null;

        _water = null;

        base.dispose();
    }
}
