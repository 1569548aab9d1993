/*
 * Shows a background planet as a child element and advances a phase value by 3 rad/s, wrapping it
 * at 2π so it stays small over long sessions.
 */
using UnityEngine;

public class CalpurniaPlanet : Element {
	protected float _sin1;
	
	public CalpurniaPlanet(ASSET asset = 0, string id = "tidal_wave", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0, bool groundFill = true)
		: base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ) {
		
		_sin1 = 0f;

		this.addElement<Element>(new Element(ASSET.calpurnia_bg_planet))
			;
	}
	
	public override void update(float dt) {
		base.update(dt);		
		_sin1 += dt * 3f;
		if(_sin1 > Mathf.PI * 2) { _sin1 -= Mathf.PI * 2; }

	} 
	
	public override void dispose() {
		base.dispose();
	}
}
