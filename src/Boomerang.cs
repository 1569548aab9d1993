/*
 * Throws a spinning projectile out to a point and eases it back. throwTo records the start point
 * and the target, and sizes the flight time from the distance. _update then eases the position
 * along the start-to-target line each frame, and when the outbound timer runs out, returnToPlayer
 * swaps in a second leg. throwing covers both legs and returning marks the second; caught hides
 * the projectile and ends the flight.
 */
using UnityEngine;

public class Boomerang : GameElement {
	public bool throwing;
	public bool returning;
	
	private WMPoint target;
	private WMPoint startPos;
	
	private float throwTime;
	private float timer;
	
	private float initialD;
	
	private float throwSpeed;
	
	private float trailTimer;
	private float trailTimerMax;
	
	public Boomerang(ASSET asset = 0, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0)
	: base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ) {
		trailTimer = trailTimerMax = 0.05f;
		throwing = false;
		returning = false;
		throwTime = 1;
		timer = 0;
		initialD = 0;
		throwSpeed = 800;
		target = new WMPoint(0, 0, 0);
		startPos = new WMPoint(0, 0, 0);
		
	}
	
	public override void dispose() {
        RalnoTec.instance.sound.stopClip("laserrang_loop");
		base.dispose();
		target.dispose();
		target = null;
	}
	
	/// <summary>
	/// The two sounds start only on a fresh throw, so retargeting while already in flight does not
	/// restart the audio.
	/// </summary>
	public void throwTo(float x, float y) {
		if(!throwing) {
            RalnoTec.instance.sound.playClip("laserrang_throw", 1f, true, false);
            RalnoTec.instance.sound.playClip("laserrang_loop", 0.25f, true, true);
		}
		renderable.visible = true;
		throwing = true;
		returning = false;
		startPos.toPoint(pos);
		target.to(x, y);
		timer = 0;
		calculateThrowTime();
	}
	
	/// <summary>
	/// Time is the leg length divided by throwSpeed, with a floor of 0.25s. For example, 400 units
	/// gives 0.5s, while 100 units gives 0.125s and is raised to 0.25s. initialD keeps the leg
	/// length for the easing in _update.
	/// </summary>
	private void calculateThrowTime() {
		_workPoint.toPoint(target);
		_workPoint.subtractPoint(startPos);
		
		initialD = _workPoint.length;
		
		throwTime = _workPoint.length / throwSpeed;
		
		if(throwTime < 0.25f) {
			throwTime = 0.25f;	
		}
	}
	
	public void returnTo(float x, float y) {
		target.to(x, y);
		returning = true;
	}
	
	public void caught() {
		renderable.visible = false;
		throwing = false;
		returning = false;
        RalnoTec.instance.sound.stopClip("laserrang_loop");
	}
	
	/// <summary>
	/// The order matters: target takes the old start point before startPos is overwritten with the
	/// current position, so the return leg runs from where the outbound leg ended.
	/// </summary>
	public void returnToPlayer() {
		timer = 0;
		returning = true;
		target.toPoint(startPos);
		startPos.toPoint(pos);
		calculateThrowTime();
	}
	
	protected override void _update(float dt) {
		renderable.rotationZ += dt * 1000;  
		
		if(renderable.rotationZ > 360) {
			renderable.rotationZ -= 360;
		}
		
		if(!throwing) {
			return;
		}
		
		trailTimer -= dt;
		
		if(trailTimer <= 0) {
			// Adding the interval instead of resetting to it keeps the 0.05s trail spacing steady
			// when a frame overshoots.
			trailTimer += trailTimerMax;
			ConstantsApp.spawnSimpleParticle(pos.x, pos.y, pos.z + 1, SIMPLE_PARTICLE_TYPE.RANG_TRAIL, 1, renderable.rotationZ, 1, 1, 1, 1, 1);
		}
		
		if(timer < throwTime) {
			timer += dt;
			
			if(timer >= throwTime) {
				returnToPlayer();
			}
		}
		
		float b = throwTime;
		float t = timer;
		float c = 0;
		float d = initialD;
		float velocity = 0;
		
		// With t = timer/throwTime, the return leg eases in as d*t*t (t 0.5 gives 0.25d) and the
		// outbound leg eases out as -d*t*(t-2) (t 0.5 gives 0.75d). Both reach d at t 1.
		if(returning) {
			t/=b;
			velocity = d * t * t + c;
		} else {
			t/=b;
			velocity = -d * t * (t - 2) + c;
		}
		
		_workPoint.toPoint(target);
		_workPoint.subtractPoint(startPos);
		_workPoint.normalizeTo(velocity);
		
		pos.x = startPos.x + _workPoint.x;
		pos.y = startPos.y + _workPoint.y;
	}
}
