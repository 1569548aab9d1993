/*
 * Shows a background planet and can add an animated water-transfer overlay whose scale pulses
 * gently. addFlow must run for the pulse to happen, since update skips the scaling while _flow is
 * null.
 */
using UnityEngine;

public class CalandraPlanet : Element {
	protected Element _flow;
	protected float _sin1;
	
	public CalandraPlanet(ASSET asset = 0, string id = "calandra_planet", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0, bool groundFill = true)
		: base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ) {
		
		_sin1 = 0f;

		this.addElement<Element>(new Element(ASSET.calandra_bg_planet))
			;
	}
	
	public void addFlow() {
		_flow = this.addElement<Element>(new Element(ASSET.calandra_water_transfer, "", 145, -92, -1));
		AnimatedElement ae = new AnimatedElement(ASSET.calandra_flow, "", 26, 0, -2, 0, 0, 0, 1, 2, 2);
		ae.animate("flow");
		_flow.addElement<AnimatedElement>(ae);
	}
	
	public override void update(float dt) {
		base.update(dt);		
		_sin1 += dt * 3f;
		if(_sin1 > Mathf.PI * 2) { _sin1 -= Mathf.PI * 2; }
		
		if(_flow != null) {
			// The phase advances at 3 rad/s and wraps at 2π. X uses sine and Y uses cosine, so
			// each axis swings between 0.8 and 1.0 out of step with the other, and the overlay
			// breathes instead of growing uniformly.
			_flow.renderable.scaleX = 0.9f + 0.1f * Mathf.Sin(_sin1);
			_flow.renderable.scaleY = 0.9f + 0.1f * Mathf.Cos(_sin1);
		}
	}
	
	public override void dispose() {
		base.dispose();
	}
}
