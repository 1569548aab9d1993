// Stand-in for UnityEngine.Transform (Unity 4.x): parent/children, local pose, world position
// composed through the parent chain.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A transform composed through the parent chain; position and rotation have only getters here,
	/// where Unity's can also be set, so an object is moved through its local fields.
	/// </summary>
	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		#region properties
		//--------------------------------------------------------------------------------------------
		// Reparenting keeps the world pose, as Unity's parent setter does.
		//--------------------------------------------------------------------------------------------
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 tPosition = position;
				Quaternion tRotation = rotation;
				Vector3 tScale = lossyScale;
				if (_parent != null)
				{
					_parent._children.Remove(this);
				}
				_parent = value;
				if (value != null)
				{
					value._children.Add(this);
					localPosition = value.InverseTransformPoint(tPosition);
					localRotation = Quaternion.Inverse(value.rotation) * tRotation;
					Vector3 tParentScale = value.lossyScale;
					localScale = new Vector3(_Divide(tScale.x, tParentScale.x), _Divide(tScale.y, tParentScale.y), _Divide(tScale.z, tParentScale.z));
				}
				else
				{
					localPosition = tPosition;
					localRotation = tRotation;
					localScale = tScale;
				}
			}
		}
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
		}
		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}
		#endregion

		#region methods
		public Vector3 TransformPoint(Vector3 pPoint)
		{
			Vector3 tPoint = localPosition + localRotation * Vector3.Scale(localScale, pPoint);
			return _parent == null ? tPoint : _parent.TransformPoint(tPoint);
		}
		public Vector3 InverseTransformPoint(Vector3 pPoint)
		{
			Vector3 tPoint = Quaternion.Inverse(localRotation) * ((_parent == null ? pPoint : _parent.InverseTransformPoint(pPoint)) - localPosition);
			return new Vector3(_Divide(tPoint.x, localScale.x), _Divide(tPoint.y, localScale.y), _Divide(tPoint.z, localScale.z));
		}
		#endregion

		// A zero scale keeps the value rather than dividing by it.
		private static float _Divide(float pValue, float pBy)
		{
			return pBy == 0 ? pValue : pValue / pBy;
		}
	}
}
