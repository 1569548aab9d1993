// Stand-in for UnityEngine.AudioClip and AudioSource (Unity 4.x): a source plays no sound; its
// time advances with the frames until the clip's length ends it (or it loops).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		internal AudioClip(string pName, float pLength)
		{
			name = pName;
			length = pLength;
		}
	}

	public class AudioSource : Behaviour
	{
		private bool _playing;

		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float time;

		public bool isPlaying
		{
			get { return _playing; }
		}
		public void Play()
		{
			_playing = clip != null;
			time = 0;
		}
		public void Stop()
		{
			_playing = false;
			time = 0;
		}
		public void Pause()
		{
			_playing = false;
		}

		internal void _Step(float pDeltaTime)
		{
			if (!_playing)
			{
				return;
			}
			time += pDeltaTime;
			if (time >= clip.length)
			{
				time = loop ? time - clip.length : 0;
				_playing = loop;
			}
		}
	}
}
