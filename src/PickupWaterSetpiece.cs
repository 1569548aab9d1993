/*
 * Adds an animated water strip to a pickup set piece. update bobs and tilts the water element on a
 * sine cycle and moves a hitbox with the piece. specialUpdate sends a grounded player who is not
 * invulnerable and is inside that hitbox to hitRiver.
 */
using UnityEngine;

public class PickupWaterSetpiece : PickupSetpiece
{
	protected Element _water;

	protected WMRect _waterHitbox;

	protected float _waterSin;

	#region Init functions

	/** Constructor */
	public PickupWaterSetpiece(float spawnDistance = 0, ASSET pAsset = ASSET.NONE) : base(spawnDistance, pAsset)
	{
		_waterSin = 0;
	}

	/// <summary>
	/// Must run before the first update, which dereferences _water without a null check.
	/// </summary>
	protected void _initWater(float pWidth)
	{
		_water = addElement(new Element(ASSET.NONE, string.Empty, 0, -140, 2, 0, 0, 0));
		_waterHitbox = new WMRect(0, -140, pWidth, 50);
	}

	#endregion


	public override void update(float dt)
	{
		base.update(dt);

		_waterSin += dt * 3;
		// Wrapping keeps the phase within one period so the float does not grow without bound; for
		// example, 6.4 wraps to about 0.117.
		if (_waterSin > Mathf.PI * 2)
		{
			_waterSin -= Mathf.PI * 2;
		}
		_water.pos.y = -130 + Mathf.Sin(_waterSin) * 5;
		_water.renderable.rotationZ = Mathf.Cos(_waterSin) * 0.1f;
		_waterHitbox.toXY(pos.x, pos.y - 119);
	}

	public override void specialUpdate(Player pPlayer)
	{
		base.specialUpdate(pPlayer);

		Debug.Log("specialUpdate: x:" + (pPlayer.pos.x >=_waterHitbox.x && pPlayer.pos.x <= _waterHitbox.x + _waterHitbox.width)
			+ " ~ specialUpdate: y:" + (pPlayer.pos.y >= _waterHitbox.y && pPlayer.pos.y <= _waterHitbox.y + _waterHitbox.height)
			+ " ~ pY" + pPlayer.pos.y  + " hitTop:" + _waterHitbox.y + " hitBottom:" + (_waterHitbox.y + _waterHitbox.height));
		if (_waterHitbox.contains(pPlayer.pos.x, pPlayer.pos.y) && !pPlayer.invurnable && pPlayer.onGround)
		{
			pPlayer.hitRiver();
		}
	}

	#region Dispose

	public override void dispose()
	{
		_water = null;
		_waterHitbox = null;

		base.dispose();
	}

	#endregion
}
