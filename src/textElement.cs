/*
 * Element whose visuals are a tk2dTextMesh found inside a font asset. Each setter changes the mesh
 * and calls Commit so it is rebuilt, and color and sorting go to the mesh instead of a sprite.
 */
using UnityEngine;

public class TextElement : Element
{
	protected tk2dTextMesh _text;

	public TextElement(string text,
					   FONT font,
					   TextAnchor anchor = TextAnchor.MiddleCenter,
					   int sortingOrder = 0,
					   float lineSpacing = 0,
					   int wordWrap = 0,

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
						) : base(RalnoTec.instance.assets.getFontEnum(font), string.Empty, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_text = _root.GetComponentInChildren<tk2dTextMesh>();

		if (_text == null)
		{
			Debug.Log("[FontElement](new) No text in element");
		}

		// setText is virtual, so a subclass's version runs here during construction.
		setText(text);
		setAnchor(anchor);

		// A value of zero leaves the mesh's own sorting order, line spacing or wrap width in
		// place.
		if (sortingOrder != 0)
			setSortingOrder(sortingOrder);

		if (lineSpacing != 0)
			setLineSpacing(lineSpacing);

		if (wordWrap != 0)
			setWordWrapWidth(wordWrap);
	}

	public Bounds bounds
	{
		get { return _text.renderer.bounds; }
	}

	public void setAnchor(TextAnchor a)
	{
		// Skips Commit when the value is unchanged, which avoids a mesh rebuild.
		if (_text == null || a == _text.anchor)
			return;

		_text.anchor = a;
		_text.Commit();
	}



	public virtual void setText(string pText)
	{
		if (_text == null || pText == _text.text)
			return;

		_text.text = pText;
		_text.Commit();
	}


	public void setWordWrapWidth(int pWidth)
	{
		if (_text == null)
			return;

		_text.formatting = true;		
		_text.wordWrapWidth = pWidth;

		_text.Commit();
	}


	public void setSortingOrder(int pOrder)
	{
		_text.SortingOrder = pOrder;
	}	

	public override int setSortingLayer(int pLayer)
	{
		if (_text != null)
		{
			_text.SortingLayer = pLayer;
			_sortingLayer = pLayer;
		}

		return pLayer;
	}	

	public override void applyRenderable()
	{
		base.applyRenderable();

		if (_text != null)
		{
			// Overwrites any sorting order set earlier on every apply, using the same z rule as
			// sprites: world z 2.5 gives -2.
			_text.SortingOrder = -Mathf.FloorToInt(_rootTransform.position.z);
		}
	}


	public void setLineSpacing(float pSpacing)
	{
		_text.LineSpacing = pSpacing;
		_text.Commit();
	}


	protected override void _applyColor()	
	{
		if (_text != null)
		{
			_text.color = _color;
		}
	}
}
