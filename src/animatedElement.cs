/*
 * Adds Animator control to Element. The constructor finds an Animator and an AnimationListener in
 * the asset the base constructor built. The listener, a MonoBehaviour, forwards AnimationComplete
 * calls to _animationEvent, which runs the overridable _onAnimationEvent hook and then
 * eventDelegate.
 */
using UnityEngine;

public class AnimatedElement : Element
{
	public delegate void AnimationListenerDelegate();

	protected UnityEngine.Animator _animator;
	private AnimationListener _animListener;

	public AnimationListenerDelegate eventDelegate;

	public AnimatedElement(ASSET asset = 0,
							   string id = "",
							   float x = 0,
							   float y = 0,
							   float z = 0,
							   float rotX = 0,
							   float rotY = 0,
							   float rotZ = 0,
							   float scale = 1,
							   float scaleX = 0,
							   float scaleY = 0,
							   float scaleZ = 0
							   ) : base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		// _root already exists here because the base constructor built it; the animation setters
		// and animate need an Animator somewhere under it.
		_animator = _root.GetComponentInChildren<UnityEngine.Animator>();
		_animListener = _root.GetComponentInChildren<AnimationListener>();

		if (_animListener != null)
		{
			_animListener.listener = _animationEvent;
		}
	}

	public override void dispose()
	{
		_animator = null;
		eventDelegate = null;
		base.dispose();
	}

	public AnimatedElement setSpriterSortingLayer(int pLayer)
	{
		// Passing true includes inactive children, so hidden sprites get the layer as well.
		foreach (SpriteRenderer renderer in _root.GetComponentsInChildren<SpriteRenderer>(true))
		{
			renderer.sortingLayerID = pLayer;
		}

		return this;
	}

	public AnimatedElement setSpriterSortingLayer(string pLayer)
	{
		foreach (SpriteRenderer renderer in _root.GetComponentsInChildren<SpriteRenderer>(true))
		{
			renderer.sortingLayerName = pLayer;
		}

		return this;
	}

	public void setAnimationBool(string pKey, bool pVal)
	{
		_animator.SetBool(pKey, pVal);
	}

	public void setAnimationFloat(string pKey, float pVal)
	{
		_animator.SetFloat(pKey, pVal);
	}

	public void setAnimationTrigger(string pKey)
	{
		_animator.SetTrigger(pKey);
	}

	public AnimatedElement animate(string pAnimation)
	{
		_animator.Play(pAnimation);
		return this;
	}
	

	/// <summary>
	/// Reached only when the asset contains an AnimationListener; without one, neither the hook nor
	/// eventDelegate is ever called.
	/// </summary>
	private void _animationEvent()
	{
		_onAnimationEvent();

		if (eventDelegate != null)
			eventDelegate();
	}


	protected virtual void _onAnimationEvent()
	{
	}

}


public class AnimationListener : MonoBehaviour
{
	public delegate void AnimationEventListener();
	public AnimationEventListener listener;

	public void AnimationComplete()
	{
		// Does nothing until an AnimatedElement has assigned listener.
		if (listener != null)
			listener();
	}
}
