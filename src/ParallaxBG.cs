/*
 * Scrolls a row of background tiles leftward at a fraction of world speed and recycles tiles that
 * leave on the left. Tiles can also follow the camera vertically at a matching fraction.
 */
using UnityEngine;

public class ParallaxBG {
	public WMPoint basePos;
	protected int _tiles;
	protected float _width;
	protected float _speedMult;
	protected WMCamera _camera;
	
	protected Element[] bgElements;
	
	protected bool _disableY;
	
	/// <summary>
	/// Tiles are placed by their centres, one width apart starting half a width right of basePos.
	/// With useVariants, tile i loads asset name plus i+1.
	/// </summary>
	public ParallaxBG(Transform worldTransform,
		WMCamera camera,
		string asset,
		float width,
		int tiles,
		float speedMult,
		float x,
		float y,
		float z,
		bool useVariants,
		bool disableY = false){
		
		_camera = camera;
		_tiles = tiles;
		_speedMult = speedMult;
		_width = width;
		
		_disableY = disableY;
	
		basePos = new WMPoint(x, y, 0);
		
		bgElements = new Element[_tiles];
		
		for(int i = 0; i < _tiles; i++) {
			if(useVariants) {
				bgElements[i] = new Element( WMManifest.stringToAsset(asset + (i + 1)), "", basePos.x + _width * 0.5f + _width * i, basePos.y, z);	
			} else {
				bgElements[i] = new Element( WMManifest.stringToAsset(asset), "", basePos.x + _width * 0.5f + _width * i, basePos.y, z);	
			}
			bgElements[i].root.transform.parent = worldTransform;
		}
	}
	
	public virtual void update(float dt, float worldSpeed) {
		for(int i = 0; i < _tiles; i++) {
			bgElements[i].pos.x -= worldSpeed * dt * _speedMult;
			
			if(_disableY) {
				bgElements[i].pos.y = basePos.y + _camera.pos.y;
			} else {
				// speedMult 1 pins the tile to basePos.y, moving fully with the world; speedMult 0
				// keeps it fixed relative to the camera. disableY always locks it to the camera.
				bgElements[i].pos.y = basePos.y + _camera.pos.y * (1f - _speedMult);
			}
			
			// With width 100 and basePos.x 0, tile 0 recycles once its centre passes -50, meaning
			// its right edge has crossed basePos.x. The front tile is moved behind the last one
			// and the array is rotated, and i-- reprocesses the same slot, which now holds the
			// next tile.
			if(bgElements[i].pos.x < basePos.x - _width + _width * i + _width * 0.5f) {
				Element moveToBack = bgElements[0];
				moveToBack.pos.x = bgElements[_tiles - 1].pos.x + _width;
				
				for(int j = 1; j < _tiles; j++) {
					bgElements[j - 1] = bgElements[j];
				}
				bgElements[_tiles - 1] = moveToBack;
				
				i--;
			} else {
				bgElements[i].render();
			}
		}
	}
	
	public virtual void dispose() {
	}
}
