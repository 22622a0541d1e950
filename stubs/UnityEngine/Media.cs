// Stand-in for the game engine (not the engine itself): animation and audio as clocks over blank
// placeholder clips, and WWW downloads (http in the background, file:// and paths relative to
// Application.dataPath).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float time;
		public float length = 1;
		public WrapMode wrapMode = WrapMode.Default;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable
	{
		[NonSerialized]
		List<AnimationState> m_States = new List<AnimationState>();
		[NonSerialized]
		List<string> m_Queue = new List<string>();
		public WrapMode wrapMode = WrapMode.Default;

		internal override void Cloned(Component source)
		{
			foreach (AnimationState s in ((Animation)source).m_States)
			{
				AnimationState c = this[s.name];
				c.speed = s.speed;
				c.length = s.length;
				c.wrapMode = s.wrapMode;
			}
		}

		// States are made on first use, as blank placeholders.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = m_States.Find(x => x.name == name);
				if (s == null)
				{
					s = new AnimationState();
					s.name = name;
					m_States.Add(s);
				}
				return s;
			}
		}

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { return m_States.Exists(s => s.name == name && s.enabled); }

		public bool Play() { return m_States.Count > 0 && Play(m_States[0].name); }
		public bool Play(string name)
		{
			foreach (AnimationState s in m_States) s.enabled = false;
			m_Queue.Clear();
			AnimationState state = this[name];
			state.enabled = true;
			state.time = 0;
			return true;
		}

		// After the current Once clip.
		public void PlayQueued(string name)
		{
			if (!isPlaying) Play(name);
			else m_Queue.Add(name);
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0; }
			m_Queue.Clear();
		}

		WrapMode Mode(AnimationState s) { return s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode; }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in m_States.ToArray())
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode mode = Mode(s);
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) continue;
				if (s.time >= s.length)
				{
					s.enabled = false;
					s.time = 0;
					if (m_Queue.Count > 0)
					{
						string next = m_Queue[0];
						m_Queue.RemoveAt(0);
						AnimationState n = this[next];
						n.enabled = true;
						n.time = 0;
					}
				}
			}
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		[NonSerialized]
		bool m_Playing, m_Paused;
		[NonSerialized]
		float m_Time;

		public bool isPlaying { get { return m_Playing && !m_Paused; } }

		public void Play()
		{
			if (!m_Paused) m_Time = 0;
			m_Playing = clip != null;
			m_Paused = false;
		}
		public void Stop()
		{
			m_Playing = m_Paused = false;
			m_Time = 0;
		}
		public void Pause() { m_Paused = m_Playing; }

		internal void Advance(float unscaledDt)
		{
			if (!isPlaying) return;
			m_Time += unscaledDt * Mathf.Abs(pitch);
			if (m_Time >= clip.length)
			{
				if (loop && clip.length > 0) m_Time -= clip.length;
				else Stop();
			}
		}
	}

	public class WWW
	{
		static readonly HttpClient s_Client = new HttpClient();
		readonly Task<byte[]> m_Task;
		public WWW(string url)
		{
			if (url.StartsWith("http://") || url.StartsWith("https://"))
				m_Task = Get(url);
			else
			{
				string path = url.StartsWith("file://") ? new Uri(url).LocalPath : Path.Combine(Application.dataPath, url);
				m_Task = Task.Run(() => File.ReadAllBytes(path));
			}
		}

		static async Task<byte[]> Get(string url)
		{
			using (HttpResponseMessage response = await s_Client.GetAsync(url))
			{
				if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				return await response.Content.ReadAsByteArrayAsync();
			}
		}

		public bool isDone { get { return m_Task.IsCompleted; } }
		public float progress { get { return isDone ? 1 : 0; } }
		public string error
		{
			get
			{
				if (!m_Task.IsFaulted) return null;
				Exception e = m_Task.Exception.InnerException ?? m_Task.Exception;
				return e.Message;
			}
		}
		public byte[] bytes { get { return isDone && !m_Task.IsFaulted ? m_Task.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}
}
