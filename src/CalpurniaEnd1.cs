/*
 * Builds an end setpiece: a light-post landmark over five flat Calpurnia ground tiles placed every
 * 255 units from 0 to 1020, with the last three reusing the flat_3 art.
 */
using UnityEngine;

public class CalpurniaEnd1 : BaseEndSetPiece
{
    public CalpurniaEnd1() : base(0)
    {
        // The landmark goes in the inherited _landmark field at (460, -103).
        _landmark = addElement<Element>(new Element(ASSET.calpurnia_light_post, string.Empty, 460f, -103f, -1, 0, 0, 0, 1));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_1, string.Empty, 0, 30));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_2, string.Empty, 255f, 30));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_3, string.Empty, 510f, 30));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_3, string.Empty, 765f, 30));
        this.addWorldTile(new WorldTile(TILE_TYPE.FLAT, TILE_COLLISION.GROUND, 255f, 0, 30, 100, ASSET.calpurnia_ground_flat_3, string.Empty, 1020f, 30));
    }

    public override void dispose()
    {
        base.dispose();
    }
}
