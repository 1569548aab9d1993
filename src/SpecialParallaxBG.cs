/*
 * Extends the tiled parallax background so one tile can be temporarily swapped for a distinct
 * element. insertSpecialTile hides the last tile and puts the special element in its slot. When
 * update brings the special element to the front for recycling, it is hidden again and the tile it
 * replaced takes its place. Only one special tile can be in the row at a time.
 */
using UnityEngine;

public class SpecialParallaxBG : ParallaxBG { 

	/*
	  Allows the user to show a different element out of the tile set like how the arches are
	  special for the ski scene.
	*/

	protected Element _specialElement;
	protected Element _lastElement;
	protected bool _specialElementActive;
	protected float _specialOffsetY;

	public SpecialParallaxBG(Transform worldTransform, WMCamera camera, string asset, string specialAsset, float width, int tiles, float speedMult, float x, float y, float z, bool useVariants, bool disableY = false):
	base(worldTransform, camera, asset, width, tiles, speedMult, x, y, z, useVariants, disableY){
		
		// Placed at the last tile's x and kept hidden until insertSpecialTile shows it.
		_specialElement = new Element(WMManifest.stringToAsset(specialAsset), string.Empty, bgElements[bgElements.Length - 1].pos.x);
		_specialElement.root.transform.parent = worldTransform;
		_specialElement.renderable.visible = false;
		_specialElement.render();
		_specialElementActive = false;
		_specialOffsetY = 0.0f;
	}

	public override void update(float dt, float worldSpeed) {
		for(int i = 0; i < _tiles; ++i){
			
			// Tiles move left at world speed times _speedMult. Vertically they follow the camera
			// fully when _disableY is set, otherwise by (1 - _speedMult), and the special element
			// adds _specialOffsetY.
			bgElements[i].pos.x -= worldSpeed * dt * _speedMult;
			if (bgElements[i] == _specialElement) {
				if (_disableY) {
					bgElements[i].pos.y = basePos.y + _camera.pos.y + _specialOffsetY;
				} else {
					bgElements[i].pos.y = basePos.y + _camera.pos.y * (1.0f - _speedMult) + _specialOffsetY;
				}
			} else {
				if (_disableY) {
					bgElements[i].pos.y = basePos.y + _camera.pos.y;
				} else {
					bgElements[i].pos.y = basePos.y + _camera.pos.y * (1.0f - _speedMult);
				}
			}

			// Example: base x 0, width 100: tile 0 is recycled once its x is below -50 and moved
			// to the last tile's x plus 100. The array shifts left and i-- rechecks the same
			// index, which now holds the next tile.
			if(bgElements[i].pos.x < basePos.x - _width + (_width * i) + (_width * 0.5f)){
				Element e = bgElements[0];
				if (e == _specialElement) {
					Debug.Log("[SpecialParallaxBG]()removing the special element!");
					_specialElement.renderable.visible = false;
					_specialElement.render();

					_lastElement.renderable.visible = true;
					e = _lastElement;
					_lastElement = null;
					_specialElementActive = false;
				}

				e.pos.x = bgElements[_tiles - 1].pos.x + _width;
				for(int j = 1; j < _tiles; ++j){
					bgElements[j - 1] = bgElements[j];
				}
				bgElements[_tiles - 1] = e;
				i--;
			}else{
				bgElements[i].render();
			}
		}
	}

	public void insertSpecialTile(float sOffsetY) {
		// Ignored while a special tile is in the row, so _lastElement is never overwritten.
		if (_specialElementActive) {
			return;
		}

		_specialOffsetY = sOffsetY;

		Debug.Log("[SpecialParallaxBG]()adding the special element!");
		_specialElementActive = true;
		_lastElement = bgElements[bgElements.Length - 1];
		_lastElement.renderable.visible = false;
		_lastElement.render();
		bgElements[bgElements.Length - 1] = _specialElement;
		_specialElement.pos.x = _lastElement.pos.x;
		_specialElement.pos.y = _lastElement.pos.y; 
		_specialElement.pos.z = _lastElement.pos.z;
		_specialElement.renderable.visible = true;
	}

	public override void dispose() {
		base.dispose();
	}

}
