// Stand-in for UnityEngine.Animator (Unity 4.x): a played state runs a placeholder clip of
// clipLength seconds; at each clip end the clip's event (clipEvent) is sent by name to the
// object's MonoBehaviours and the clip loops.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private Dictionary<string, object> _parameters = new Dictionary<string, object>();
		internal string _state;
		private float _time;

		// Stand-in only: the placeholder clip, as the prefab data gives it.
		public float clipLength = 0.5f;
		public string clipEvent;

		// Playing the state already playing does not restart it, as in Unity.
		public void Play(string pStateName)
		{
			if (pStateName != _state)
			{
				_state = pStateName;
				_time = 0;
			}
		}
		public void SetBool(string pName, bool pValue)
		{
			_parameters[pName] = pValue;
		}
		public void SetFloat(string pName, float pValue)
		{
			_parameters[pName] = pValue;
		}
		public void SetTrigger(string pName)
		{
			_parameters[pName] = true;
		}

		internal void _Step(float pDeltaTime)
		{
			if (_state == null)
			{
				return;
			}
			_time += pDeltaTime;
			if (_time >= clipLength)
			{
				_time -= clipLength;
				if (!string.IsNullOrEmpty(clipEvent))
				{
					gameObject.SendMessage(clipEvent);
				}
			}
		}
	}
}
