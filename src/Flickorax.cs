/*
 * Hovers an animated creature that wobbles around its own position while being pulled toward
 * target. A positive reverseTimer turns the pull into a push away from target until the timer runs
 * out.
 */
using UnityEngine;

public class Flickorax : Element {
	protected float _sin1;
	protected float _sin2;
	
	protected AnimatedElement _rax;
	
	public WMPoint target;
	
	protected WMPoint _math;
	
	public float reverseTimer;
	
	public Flickorax(ASSET asset = 0, string id = "flickorax", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0, bool groundFill = true)
		: base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ) {
		// Random starting phases keep several instances from bobbing in lockstep.
		_sin1 = Random.value;
		_sin2 = Random.value;
		_rax = this.addElement<AnimatedElement>(new AnimatedElement(ASSET.flickerax));
		_rax.animate("idle");
		
		_math = new WMPoint(0, 0, 0);
		
		target = new WMPoint(x, y, 0);
		
		reverseTimer = 0;
	}
	
	public override void update(float dt) {
		base.update(dt);		
		_sin1 += dt * 6;
		if(_sin1 > Mathf.PI * 2) { _sin1 -= Mathf.PI * 2; }
		
		_sin2 += dt * 4;
		if(_sin2 > Mathf.PI * 2) { _sin2 -= Mathf.PI * 2; }
		
		// Two phases at 6 and 4 rad/s trace a looping offset of up to 20 units, while scale
		// wobbles around 2 by up to 0.2.
		_rax.pos.x = Mathf.Cos(_sin1) * 20;
		_rax.pos.y = Mathf.Sin(_sin2) * 20;
		_rax.renderable.scaleX = 2 + Mathf.Sin(_sin2) * 0.2f;
		_rax.renderable.scaleY = 2 + Mathf.Cos(_sin2) * 0.2f;
		
		if(reverseTimer > 0) {
			reverseTimer -= dt;
			_math.toPoint(_pos);
			_math.subtractPoint(target);
		} else {
			_math.toPoint(target);
			_math.subtractPoint(_pos);
		}
		
		// Acceleration grows with distance, at 5 per unit of offset, and speed is capped at 500.
		// At the cap, the tilt below is 500*0.01 = 5 degrees.
		_velocity.x += dt * _math.x * 5f;
		_velocity.y += dt * _math.y * 5f;
		_velocity.calculateLength();
		
		if(_velocity.length > 500) {
			_velocity.normalizeTo(500);
		}
		
		renderable.rotationZ = _velocity.x * 0.01f;
		
		_updatePosFromVelocity(dt);
	} 
	
	public override void dispose() {
		base.dispose();
	}
}
