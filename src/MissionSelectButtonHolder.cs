/*
 * An Element holding two public scroll values, missionScrollLeft and missionScrollRight, which the
 * constructor sets to zero; its dispose and update only pass through to Element.
 */
using UnityEngine;

public class MissionSelectButtonHolder : Element
{
	public float missionScrollLeft;
	public float missionScrollRight;
	
	public MissionSelectButtonHolder(ASSET asset = ASSET.NONE, string id = "", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		missionScrollLeft = 0;
		missionScrollRight = 0;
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
