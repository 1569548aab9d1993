/*
 * Base for gameplay objects. It supplies a reusable scratch point and routes each frame into the
 * _update hook with dt scaled by timeScale.
 */
using UnityEngine;


public class GameElement : AnimatedElement {
	protected WMPoint _workPoint;
	protected float _offsetY;
	
	public GameElement(ASSET asset = 0, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
	: base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ) {
		_workPoint = new WMPoint(0, 0, 0);
		_offsetY = 0;
		
	}
	
	public override void dispose() {
		_workPoint.dispose();
		_workPoint = null;
		
		base.dispose();
	}
	
	public WMPoint velocity {
		get {
			return _velocity;
		}
	}

	
	public virtual float timeScale() {
		return 1;
	}
	
	public override void update(float dt) {
		// The base update always gets the real dt, and only the subclass hook sees the scaled
		// value; for example, a timeScale of 0.5 halves dt in _update.
		base.update(dt);
		
		_update(dt * timeScale());
	}
	
	protected virtual void _update(float dt) {
		
	}
	
	/// <summary>
	/// Only x and y are integrated; z is left unchanged.
	/// </summary>
	public void updatePositionFromVelocity(float dt) {
		_pos.x += _velocity.x * dt;
		_pos.y += _velocity.y * dt;
	}
}
