/// <summary>
/// A pooled zipline made of two planet-specific pillars, start and end caps, a line sprite between
/// them and a pulsing icon. It is built hidden and inactive with zero width. setup(dist) places the
/// end cap at (dist, 100) and fits the line to it, and getLineY then reads the height along that
/// slope. grab hides the icon until the next setup, and update keeps the icon pulsing.
/// </summary>
public class Zipline : PooledWorldElement
{
    //logic
    protected WMPoint _workPoint;

    //graphic
    protected Element _icon;
    protected Element _capStart;
    protected Element _capEnd;
    protected Element _line;
    protected Element _pillar1;
    protected Element _pillar2;

    public float spawnChance;
    public float hitRange;
    public float width;

    public Zipline(ASSET asset=ASSET.NONE, string id="", float x=0, float y=0, float z=0, float rotX=0, float rotY=0, float rotZ=0, float scale=1.0f, float scaleX=0, float scaleY=0, float scaleZ=0) : base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        //set up logic
        active = false;

        //set up graphic
        renderable.visible = false;
        // width stays 0 until setup, and getLineY divides by it, so setup must come first.
        this.pos.z = 15f;
        hitRange = 100f;
        width = 0f;

        PLANET systemPlanet = (PLANET)RalnoTec.instance.getInt( CLOUD.INT_PLANET );
        // Same planet lookup as the ramp tile: THURIO and unknown values share the default
        // pillars.
        switch( systemPlanet )
        {
            case PLANET.THURIO:
            default:
                _pillar1 = this.addElement<Element>(new Element(ASSET.thurio_ice_pillar_2,"",-10,150, 30, 0,0,0, 1, 0, 0, 0));
                _pillar1.renderable.rotationZ = 12;
                _pillar2 = this.addElement<Element>(new Element(ASSET.thurio_ice_pillar_1,"",0,150, 30, 0,0,0, 1, 0, 0, 0));
                break;

            case PLANET.CALANDRA:
                _pillar1 = this.addElement<Element>(new Element(ASSET.calandra_bg_rock_1,"",-10,150, 30, 0,0,0, 1, 0, 0, 0));
                _pillar1.renderable.rotationZ = 12;
                _pillar2 = this.addElement<Element>(new Element(ASSET.calandra_bg_rock_2,"",0,150, 30, 0,0,0, 1, 0, 0, 0));
                break;

            case PLANET.CALPURNIA:
                _pillar1 = this.addElement<Element>(new Element(ASSET.calpurnia_pillar_1,"",-10,150, 30, 0,0,0, 1, 0, 0, 0));
                _pillar1.renderable.rotationZ = 12;
                _pillar2 = this.addElement<Element>(new Element(ASSET.calpurnia_pillar_1,"",0,150, 30, 0,0,0, 1, 0, 0, 0));
                break;

            case PLANET.SPACE_SIM:
                _pillar1 = this.addElement<Element>(new Element(ASSET.sim_holo_pillar_1,"",-10,150, 30, 0,0,0, 1, 0, 0, 0));
                _pillar1.renderable.rotationZ = 12;
                _pillar2 = this.addElement<Element>(new Element(ASSET.sim_holo_pillar_2,"",0,150, 30, 0,0,0, 1, 0, 0, 0));
                _pillar1.renderable.rotationZ = -12;
            break;
        }

        _icon = this.addElement<Element>(new Element(ASSET.zipline_icon,"", 0,0, -10, 0,0,0, 1, 0, 0, 0));
        _capStart = this.addElement<Element>(new Element(ASSET.zipline_cap,"", 0,0, 1, 0,0,0, 1, 0, 0, 0));
        _capEnd = this.addElement<Element>(new Element(ASSET.zipline_cap,"", 0,0, 1, 0,0,0, 1, 0, 0, 0));
        _line = this.addElement<Element>(new Element( ASSET.zipline_1, "", 0,0, 2, 0,0,0, 1, 0, 0, 0));
        render();

        _workPoint = new WMPoint( 0,0,0 );

        spawnChance = 0.5f;
    }

    /// <summary>
    /// The height is linear along the line. p is x's fraction of width from pos.x, and it scales
    /// the end cap's y. With width 400 and cap y 100, x = pos.x + 200 gives pos.y + 50. An x
    /// outside the span extrapolates.
    /// </summary>
    public float getLineY(float x)
    {
        float p = (x-pos.x) / width;
        return(pos.y + (_capEnd.pos.y) * p);
    }

    public void setup(float dist)
    {
        width = dist;

        _pillar2.pos.x = dist + 70;
        _capEnd.pos.x = dist;
        _capEnd.pos.y = 100;
        // _workPoint becomes origin minus end cap, (-dist, -100). For dist 400 its length is about
        // 412, which sets the line's x scale.
        _workPoint.to( 0,0,0 );
        _workPoint.subtractPoint( _capEnd.pos );
        _line.renderable.scaleX = (_workPoint.length / 232);
        // This is the angle of that reversed vector in degrees. For dist 100, atan2(-100, -100)
        // gives -135.
        _line.renderable.rotationZ = UnityEngine.Mathf.Atan2( _workPoint.y, _workPoint.x) * UnityEngine.Mathf.Rad2Deg;
        // Negating half the vector places the line at the midpoint between the caps, (dist/2, 50).
        _line.pos.x = _workPoint.x * 0.5f * -1;
        _line.pos.y = _workPoint.y * 0.5f * -1;

        leftEdgeOffset = dist;

        //set up graphic
        _icon.renderable.alpha = 1;
    }
    public void grab()
    {
        // This only hides the icon, and setup sets its alpha back to 1.
        _icon.renderable.alpha = 0;
    }

    public override void dispose()
    {
        base.dispose();
        worldSpeed = null;
        _pillar1 = null;
        _pillar2 = null;
        _icon = null;
        _capStart = null;
        _capEnd = null;
        _line = null;
        // _workPoint is disposed before its reference is dropped, whereas the Element fields are
        // only nulled.
        _workPoint.dispose();
        _workPoint = null;
    }

    public override void update(float dt)
    {
        base.update(dt);
        //pulse up and down
        sin += dt * 10f;
        // Subtracting 2π keeps the phase from growing without changing its sine.
        if(sin > UnityEngine.Mathf.PI * 2f)
        {
            sin -= UnityEngine.Mathf.PI * 2f;
        }
        // The scale swings between 0.8 and 1.0. At dt*10 per frame, one full pulse takes about
        // 0.63 units of accumulated dt.
        _icon.renderable.scaleX = _icon.renderable.scaleY = 0.9f + UnityEngine.Mathf.Sin(sin) * 0.1f;
    }
}
