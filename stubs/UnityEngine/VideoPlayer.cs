// Stand-in for UnityEngine.Video.VideoPlayer: records the url; a played video "ends" after one second,
// raising loopPointReached; a play without a url raises errorReceived instead.
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);
		public event EventHandler loopPointReached;
		public delegate void ErrorEventHandler(VideoPlayer source, string message);
		public event ErrorEventHandler errorReceived;
		public string url { get; set; }
		public bool isPlaying { get; private set; }
		int m_iPlay;

		public void Play()
		{
			if (string.IsNullOrEmpty(url)) { errorReceived?.Invoke(this, "no url"); return; }
			isPlaying = true;
			int n = ++m_iPlay;
			Engine.After(1f, () => { if (isPlaying && n == m_iPlay && !m_bDestroyed) { isPlaying = false; loopPointReached?.Invoke(this); } });
		}
		public void Stop() { isPlaying = false; m_iPlay++; }
	}
}
