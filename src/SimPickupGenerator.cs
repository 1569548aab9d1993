/// <summary>
/// Places pickups for a mode where heat ray, boost and shield are all unlocked, swapping an
/// ordinary placement for a single special pickup each time travelled distance crosses a threshold.
/// Both the gap path and the tile path share the same threshold field, so whichever runs first
/// after the crossing takes the special. buildEntities must run before placement, since it sets the
/// threshold spacing. Boost rings push nearby active pickups to the tile generator's left edge and
/// lay a row of five meteorites.
/// </summary>
public class SimPickupGenerator : PickupGenerator
{
	/// <summary>
	/// Next distance at which a special appears; each special moves it on by one spacing.
	/// </summary>
	protected float _specialPickupNextDistance;
	protected float _distanceBetweenSpecials;
	
	public SimPickupGenerator( TileGenerator tileGenerator, ElementManager elementManager, WMPoint worldSpeed, Mission mission) : base( tileGenerator, elementManager, worldSpeed, mission )
	{
		_heatrayUnlocked = true;
		_boostUnlocked = true;
		_shieldUnlocked = true;
	}

	public override void buildEntities( UnityEngine.Transform parentTransform ) {
		base.buildEntities(parentTransform);
		// With both at 35000, specials are due at distances 35000, 70000, 105000 and so on.
		_specialPickupNextDistance = _distanceBetweenSpecials = 35000;
	}
	
	protected override string getNormalPickupAnimation() {
		float r = UnityEngine.Random.value;
		if (r < .33f) {
			return "sim_meteorite_1";
		}
		else if (r < .66f) {
			return "sim_meteorite_2";
		}
		else {
			return "sim_meteorite_3";
		}
	}

	public override void dispose() {
		base.dispose();
	}
	
	public void boostRing( BoostRing pBoostRing ) {
		string type = getNormalPickupAnimation();
		float spacing = 125;
		float yOffsetPerPickup = 0f;
		
		// Check for an existing pickup in this area
		for (int i=0;i<_activePickups.Length;i++) {
			if (_activePickups[i] != null && checkHit(pBoostRing.pos, _activePickups[i].pos, 400f)) {
				// Remove this pickup
				_activePickups[i].pos.x = _tileGenerator.leftEdge;
			}
		}
		
		// Five pickups at ring x minus 250, minus 125, plus 0, plus 125 and plus 250; a zero y
		// offset keeps them level.
		for (int i=-2;i<=2;i++) {
			makeNormalPickup(type, pBoostRing.pos.x+i*spacing, pBoostRing.pos.y-i*yOffsetPerPickup);
		}
	}
	
	protected override void _chooseGapPickup( WorldTile pTile, float pDist, float pOffset ) {
		if (_currentDistance>=_specialPickupNextDistance) {
			_specialPickupNextDistance += _distanceBetweenSpecials;
			// x is pTile.pos.x plus half the tile width plus half the gap distance.
			_makeSpecialPickup(pTile.pos.x + pTile.width * .5f + pDist * .5f, _tileGenerator.gapEndY+pOffset );
		}
		else {
			base._chooseGapPickup(pTile, pDist, pOffset);
		}
	}
	
	protected override void _choosePickupMode( WorldTile pTile, float pOffsetY ) {
		
		if (_currentDistance>=_specialPickupNextDistance) {
			_specialPickupNextDistance += _distanceBetweenSpecials;
			float x = pTile.pos.x + pTile.width * .5f;
			// The special sits 100 below the floor value at x, shifted by pOffsetY.
			float y = pTile.getFloor(x, _tileGenerator.tileCeiling) - 100f + pOffsetY;
			_makeSpecialPickup(x, y);
			return;
		}
		else {
			base._choosePickupMode( pTile, pOffsetY );
		}
	}
	
	protected void _makeSpecialPickup( float x, float y ) {
		float r = UnityEngine.Random.value;
		Pickup p = _pickups.getNext() as Pickup;
		p.reset();
		if (r < .33f) {
			p.animate("sim_special_1");
		}
		else if (r < .66f) {
			p.animate("sim_special_2");
		}
		else {
			p.animate("sim_special_3");
		}
		p.type = PICKUP_TYPE.NORMAL;
		// Type stays NORMAL, so only the score and animation set it apart.
		p.score = 500;
		

		p.pos.x = x;
		p.pos.y = y;
		p.renderable.rotationZ = 0f;
		p.sin = 0f;
		p.animate("idle");
		p.renderable.scaleX = p.renderable.scaleY = 1f;
		p.pickupRange = 75;
		p.worldSpeedMult = 1.0f;
		addPickup(p);
	}
}
