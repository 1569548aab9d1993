/*
 * Named, typed view over a WMData property bag keyed by PROPERTY, holding the transform, color,
 * size and visibility values an Element pushes to Unity. Any change to a property other than dirty
 * sets dirty, which Element.applyRenderable uses to skip unchanged frames.
 */
using UnityEngine;

public class Renderable : WMData<PROPERTY>
{
	public Renderable()
	{
		x = 0;
		y = 0;
		z = 0;

		scaleX = 1;
		scaleY = 1;
		scaleZ = 1;

		// Width and height start at 0; Element fills them from sprite bounds, and applyRenderable
		// never reads them.
		width = 0;
		height = 0;
		
		rotationX = 0;
		rotationY = 0;
		rotationZ = 0;

		// Alpha 1 with r, g and b at 1 is opaque white, so the sprite's own colors show unchanged.
		alpha = 1;

		r = 1;
		g = 1;
		b = 1;

		visible = true;

		// Set last and explicitly, so a new Renderable is always applied on its first
		// applyRenderable.
		dirty = true;
	}

	// ------------------------------------

	public float x
	{
		get { return getFloat(PROPERTY.x); }
		set { setFloat(PROPERTY.x, value); }
	}

	public float y
	{
		get { return getFloat(PROPERTY.y); }
		set { setFloat(PROPERTY.y, value); }
	}

	public float z
	{
		get { return getFloat(PROPERTY.z); }
		set { setFloat(PROPERTY.z, value); }
	}

	// ------------------------------------

	public float scaleX
	{
		get { return getFloat(PROPERTY.scaleX); }
		set { setFloat(PROPERTY.scaleX, value); }
	}

	public float scaleY
	{
		get { return getFloat(PROPERTY.scaleY); }
		set { setFloat(PROPERTY.scaleY, value); }
	}

	public float scaleZ
	{
		get { return getFloat(PROPERTY.scaleZ); }
		set { setFloat(PROPERTY.scaleZ, value); }
	}

	// ------------------------------------

	public float width
	{
		get { return getFloat(PROPERTY.width); }
		set { setFloat(PROPERTY.width, value); }
	}

	public float height
	{
		get { return getFloat(PROPERTY.height); }
		set { setFloat(PROPERTY.height, value); }
	}

	// ------------------------------------

	public float rotationX
	{
		get { return getFloat(PROPERTY.rotationX); }
		set { setFloat(PROPERTY.rotationX, value); }
	}

	public float rotationY
	{
		get { return getFloat(PROPERTY.rotationY); }
		set { setFloat(PROPERTY.rotationY, value); }
	}

	public float rotationZ
	{
		get { return getFloat(PROPERTY.rotationZ); }
		set { setFloat(PROPERTY.rotationZ, value); }
	}

	// --------------

	public float r
	{
		get { return getFloat(PROPERTY.r); }
		set { setFloat(PROPERTY.r, value); }
	}

	public float g
	{
		get { return getFloat(PROPERTY.g); }
		set { setFloat(PROPERTY.g, value); }
	}

	public float b
	{
		get { return getFloat(PROPERTY.b); }
		set { setFloat(PROPERTY.b, value); }
	}

	// ------------------------------------

	public float alpha
	{
		get { return getFloat(PROPERTY.alpha); }
		set { setFloat(PROPERTY.alpha, value); }
	}

	public bool visible
	{
		get { return getBool(PROPERTY.visible); }
		set { setBool(PROPERTY.visible, value); }
	}

	public bool dirty
	{
		get { return getBool(PROPERTY.dirty); }
		set { setBool(PROPERTY.dirty, value); }
	}

	protected override void _onMutate(PROPERTY pString)
	{
		// dirty is excluded so that clearing it after an apply does not set it straight back to
		// true.
		if (pString == PROPERTY.dirty)
			return;

		dirty = true;
	}

}
