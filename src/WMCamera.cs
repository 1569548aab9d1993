/*
 * Wraps the scene object named MainCamera as a 2D orthographic view whose logical position keeps y
 * pointing opposite to Unity's world y. The constructor stores the start position with y negated,
 * and update negates it again when writing the transform, so the coordinates passed in land at the
 * same world x and y. Changing orthographicSize recomputes edge, the positive half-extent of the
 * visible area.
 */
using UnityEngine;

public class WMCamera
{	
	private WMPoint _pos;
	public float focalLength;
	private WMRect _screenRect;
	
	private Camera _worldCamera;
	private Transform _worldTransform;
	
	private float _pixelsPerMeter;
	
	private Vector3 _edgeResult;

	public WMCamera(float pX, float pY) 
	{
		this.focalLength = 300;
		this._pos = new WMPoint(pX, -pY, 0);
		this._screenRect = new WMRect(0, 0, 0, 0);		
		
		GameObject worldCameraGO = GameObject.Find("MainCamera");
		this._edgeResult = new Vector3();
		
		if (worldCameraGO != null) {
			this._worldCamera = worldCameraGO.GetComponent<Camera>();
			// The size is set to 0.5 first so that assigning 250 through the property below
			// differs from the current value and triggers the edge calculation.
			this._worldCamera.orthographicSize = 0.5f;
			this.orthographicSize = 250;
			this._worldTransform = worldCameraGO.transform;
		}
	}

	public Camera worldCamera { get { return this._worldCamera; } }
	
	public void dispose() {
		this._pos.dispose();
		this._pos = null;
		this._screenRect = null;
		this._worldCamera = null;
	}
	
	public WMPoint pos { get { return this._pos; } }
	public WMRect screenRect { get { return this._screenRect; } }
	
	public void update(float dt) 
	{
		// The transform is written only when the position is flagged dirty.
		if (this._pos.dirty) {
			this._worldTransform.localPosition = new Vector3(this._pos.x, -this._pos.y, this._pos.z);
		}
	}
	
	public float orthographicSize {
		get { return this._worldCamera.orthographicSize; }
		set { 
			if (this._worldCamera.orthographicSize != value) {
				this._worldCamera.orthographicSize = value;
				this._recalcOrthoEdge();
			}
		}
	}
	
	public Vector3 edge {
		get { return this._edgeResult; }
	}

	/// <summary>
	/// Computes the half-extent by moving the camera to its local origin, reading the world point
	/// of viewport corner (0,0), then putting the camera back, so the camera's current position
	/// does not enter the result.
	/// </summary>
	private void _recalcOrthoEdge() {
		Vector3 cameraPosition = this._worldCamera.transform.localPosition;
		this._worldCamera.transform.localPosition = Vector3.zero;
		this._edgeResult = this._worldCamera.ViewportToWorldPoint(Vector3.zero);
		this._worldCamera.transform.localPosition = cameraPosition;
		
		// Negating turns the lower-left corner into positive extents: with orthographicSize 250
		// and aspect 16:9 the corner is about (-444.4, -250) and edge becomes (444.4, 250).
		this._edgeResult *= -1;
	}
}
