/*
 * Row of mission collectable slots, each an empty icon with a filled icon nested on it. As many
 * slots show as filled as the collected count stored in the cloud.
 */
using UnityEngine;

public class DisplayMission : DisplayBase
{
	private Element[] _empty;
	private Element[] _full;

	public DisplayMission(WMTweener pTween, string pAsset, string pEmpty, int pNum, int pSpread) : base(pTween, ASSET.NONE, "DisplayMission", 0, -ConstantsApp.STAGE_CENTER_Y +45,0,0,0,0,0.5f,0,0,0) 
	{
		_root.layer = 8;

		_empty = new Element[pNum];
		_full = new Element[pNum];

		// The string must hold at least pNum semicolon-separated asset names; entry i plus
		// "_empty" names the empty slot's asset.
		string colStr = RalnoTec.instance.getString(CLOUD.STRING_MISSION_COLLECTABLES); // "D1;D2;"
		string[] colStrs = colStr.Split(';');
		float xPos = 0;
		for(int i = 0; i < pNum; i++)
		{
			// Centres the row on x 0: with pNum 3 and pSpread 100, the slots sit at -100, 0 and
			// 100.
			xPos = -((pNum-1) * pSpread) * 0.5f + i * pSpread;
			_empty[i] = addElement(new Element(WMManifest.stringToAsset(colStrs[i]+"_empty"), string.Empty, xPos));
			_full[i] = _empty[i].addElement(new Element(WMManifest.stringToAsset(colStrs[i]), string.Empty, 0, 0, -1));
		}

		_refresh();
	}

	protected override void _initData ()
	{
	}

	public override void dispose ()
	{
		_empty = null;
		_full = null;

		base.dispose ();
	}

	protected override void _refresh ()
	{
		int num = RalnoTec.instance.getInt(_updateValue());
		bool visible;

		for(int i = 0; i < _empty.Length; i++)
		{
			visible = _full[i].renderable.visible;
			if(i < num)
			{
				// Only slots whose filled icon was still hidden get the scale tweens to 1.1 and to
				// 1, so already-filled slots don't pulse again.
				if(!visible)
				{
					// animate
					_tween.tween(_empty[i].renderable , 0.15f, WMTweener.dict(new object[] {PROPERTY.scaleX, 1.1f, PROPERTY.scaleY, 1.1f}), true, "easeOut", 0,  "def");
					_tween.tween(_empty[i].renderable , 0.15f, WMTweener.dict(new object[] {PROPERTY.scaleX, 1f, PROPERTY.scaleY, 1f}), false, "easeIn", 0,  "def");
				}

				_full[i].renderable.visible = true;
			}
			else
			{
				_full[i].renderable.visible = false;
			}
		}
	}

	protected override CLOUD _updateValue ()
	{
		return CLOUD.INT_MISSION_COLLECTABLES;
	}
}
