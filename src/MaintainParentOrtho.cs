/*
 * Each frame, copies ParentCamera's orthographic size onto this camera, which must have
 * ParentCamera assigned.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MaintainParentOrtho : MonoBehaviour {
	public Camera ParentCamera;
	
	private Camera _this;
	
	void Start () {
		_this = GetComponent<Camera>();
	}
	
	void Update () {
		if (ParentCamera.orthographicSize != _this.orthographicSize)
			_this.orthographicSize = ParentCamera.orthographicSize;
	}
}
