/*
 * Base for end-of-game steps: it holds a state number, the shared tweener and a completion
 * delegate. Subclasses override start and chain tweens that end in _onComplete, which reports the
 * state to the delegate.
 */
using UnityEngine;

public class EndGameSegment : Element
{
	public delegate void EndGameSegmentComplete(int pState);

	private EndGameSegmentComplete _completeDelegate;
	private int _state;
	
	protected WMTweener _tween;

	public EndGameSegment(string pId, int pState, WMTweener pTween, EndGameSegmentComplete pComplete) : base(ASSET.NONE, pId)
	{
		_state = pState;
		_tween = pTween;
		_completeDelegate = pComplete;
	}

	public override void dispose()
	{
		_completeDelegate = null;
		_tween = null;
		
		base.dispose();
	}

	virtual public void start()
	{
	}

	protected void _onComplete(params object[] pParams)
	{
		// dispose sets the delegate to null, so _onComplete must not run after dispose.
		_completeDelegate(_state);
	}
}
