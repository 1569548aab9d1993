/// <summary>
/// A ramp tile decorated with two animated arrow sprites. Their positions depend on the planet
/// value, read once at construction from the shared RalnoTec integer store. Both arrows get the
/// same tilt and idle animation in every layout, and only their offsets vary. dispose and update
/// forward to WorldTile.
/// </summary>
public class TrickRampTile : WorldTile
{
    public float sin;

    public TrickRampTile( TILE_TYPE pType, TILE_COLLISION pColType, float pWidth, float pHeight, float pOffsetY, float pThickness, ASSET asset=ASSET.NONE, string id="", float x=0, float y=0, float z=0, float rotX=0, float rotY=0, float rotZ=0, float scale=1.0f, float scaleX=0, float scaleY=0, float scaleZ=0, bool groundFill=true) : base( pType, pColType, pWidth, pHeight, pOffsetY, pThickness, asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, true)
    {
        AnimatedElement arrow;
        // The stored integer is cast straight to PLANET, so a value with no matching case takes
        // the default branch.
        PLANET systemPlanet = (PLANET)RalnoTec.instance.getInt( CLOUD.INT_PLANET );
        switch( systemPlanet )
        {
            // THURIO and any unmatched value share this layout.
            case PLANET.THURIO:
            default:
                // The same local is reassigned for the second arrow, so after each block it refers
                // only to the second one.
                arrow = addElement<AnimatedElement>(new AnimatedElement( ASSET.trickRampArrow, string.Empty, -7,-88, -10, 0,0,0, 1, 0, 0, 0));
                // Rotation is set on the added element's renderable after addElement returns.
                // Every layout uses the same -50.
                arrow.renderable.rotationZ = -50;
                arrow.animate("idle");
                arrow = addElement<AnimatedElement>(new AnimatedElement( ASSET.trickRampArrow, string.Empty, -67,-5, -10, 0,0,0, 1, 0, 0, 0));
                arrow.renderable.rotationZ = -50;
                arrow.animate("idle");
            break;

            // Calandra spreads the arrows 117 apart in x (from -44 to 73), against 60 for the
            // Thurio pair.
            case PLANET.CALANDRA:
                arrow = addElement<AnimatedElement>(new AnimatedElement( ASSET.trickRampArrow, string.Empty, -44,-14, -10, 0,0,0, 1, 0, 0, 0));
                arrow.renderable.rotationZ = -50;
                arrow.animate("idle");
                arrow = addElement<AnimatedElement>(new AnimatedElement( ASSET.trickRampArrow, string.Empty, 73,-104, -10, 0,0,0, 1, 0, 0, 0));
                arrow.renderable.rotationZ = -50;
                arrow.animate("idle");
            break;

            // Calpurnia's pair lies 120 apart in x and 116 apart in y.
            case PLANET.CALPURNIA:
                arrow = addElement<AnimatedElement>(new AnimatedElement( ASSET.trickRampArrow, string.Empty, -82,-18, -10, 0,0,0, 1, 0, 0, 0));
                arrow.renderable.rotationZ = -50;
                arrow.animate("idle");
                arrow = addElement<AnimatedElement>(new AnimatedElement( ASSET.trickRampArrow, string.Empty, 38,-134, -10, 0,0,0, 1, 0, 0, 0));
                arrow.renderable.rotationZ = -50;
                arrow.animate("idle");
            break;

            // The space sim pair is the only layout with an arrow at a positive y offset (55).
            case PLANET.SPACE_SIM:
                arrow = addElement<AnimatedElement>(new AnimatedElement( ASSET.trickRampArrow, string.Empty, 63,-29, -10, 0,0,0, 1, 0, 0, 0));
                arrow.renderable.rotationZ = -50;
                arrow.animate("idle");
                arrow = addElement<AnimatedElement>(new AnimatedElement( ASSET.trickRampArrow, string.Empty, -5,55, -10, 0,0,0, 1, 0, 0, 0));
                arrow.renderable.rotationZ = -50;
                arrow.animate("idle");
            break;
        }
    }

    public override void dispose()
    {
        base.dispose();
    }

    public override void update(float dt)
    {   
        base.update(dt);
    }
}
