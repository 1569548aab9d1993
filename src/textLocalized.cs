/*
 * Text element whose setText takes a localization id and shows the translated string, in the font
 * chosen for that id.
 */
using UnityEngine;

public class TextLocalized : TextElement
{
	private string _id;
	/// <summary>
	/// Field initializers run before the base constructor, so this is already true when
	/// TextElement's constructor calls setText.
	/// </summary>
	private bool _localized = true;

	public TextLocalized(string localizationId, 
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
						 float scaleZ = 0) : base(localizationId, 
											  RalnoTec.instance.localization.getFontOrLocalizedFont(localizationId, font), 
											  anchor, 
											  sortingOrder, 
											  lineSpacing, 
											  wordWrap,
											  x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{

	}


	public void enableLocalization()
	{
		_localized = true;
	}

	public void disableLocalization()
	{
		_localized = false;
	}



	public override void setText(string pText)
	{
		// Compares with the last id, not the shown text, so repeating the same id does nothing,
		// even after localization is toggled.
		if (_text == null || pText == _id)
			return;

		_id = pText;
		
		if (_localized)
		{
			WMLocalizedData data = RalnoTec.instance.localization.getTranslationData(_id);

			if (data == null)
			{
				// A missing translation shows the id prefixed with **_.
				_text.text = "**_" + _id;
			}
			else
			{
				string text = data.data;

				text = text.Replace("<br>", "\n");

				_text.text = text;

				// Each translation carries its own scale and offsets; X and Y scale get the same
				// value.
				_render.scaleY =  _render.scaleX = data.scale;

				_renderOffsetX = data.offsetX;
				_renderOffsetY = data.offsetY;
			}

			data = null;

			_text.Commit();
		}
		else
		{
			base.setText(pText);
		}
	}	
}
