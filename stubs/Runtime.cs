// Stand-in for the rest of the Unity engine that the scripts call: maths, time, input, application, PlayerPrefs,
// and the sound, animation, rendering and physics components. Not Unity: what a player would see or hear is
// printed as one line when it happens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString()
		{
			return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Degrees about z, then x, then y, as Unity turns.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			var half = degrees * Math.PI / 360;
			var sin = (float)Math.Sin(half);
			return new Quaternion(ax * sin, ay * sin, az * sin, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
			return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		internal static double time;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public enum KeyCode { Escape, N, S, C, L, D, Space, K, P, LeftArrow, RightArrow }

	// A key is down for the frames that the host runs with it; it goes down on the first of them, unless held on.
	public static class Input
	{
		internal static KeyCode? current;
		internal static bool held;

		public static bool GetKey(KeyCode key) { return current == key; }
		public static bool GetKeyDown(KeyCode key) { return current == key && !held; }
		/// <summary>
		/// Names here are lowercased KeyCode names, so the left arrow is "leftarrow". Unity names
		/// it "left".
		/// </summary>
		public static bool GetKey(string name) { return current?.ToString().ToLowerInvariant() == name; }
		public static bool GetKeyDown(string name) { return GetKey(name) && !held; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// The level ends at the end of the frame; static fields stay.
		public static void LoadLevel(int index)
		{
			Engine.levelToLoad = index;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("url opened: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	// Kept for the run; Save writes them to the file that the next run reads.
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, int> keys = new SortedDictionary<string, int>();
		static string file;

		public static IReadOnlyDictionary<string, int> All { get { return keys; } }

		public static void Load(string path)
		{
			file = path;
			keys.Clear();
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path))
				{
					var equals = line.LastIndexOf('=');
					if (equals > 0)
						keys[line.Substring(0, equals)] = int.Parse(line.Substring(equals + 1));
				}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return keys.TryGetValue(key, out var value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			keys[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(file, keys.Select(k => k.Key + "=" + k.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("log: " + message);
		}
	}

	public class AudioClip : Object { }
	public class AnimationClip : Object { }
	public class Material : Object { }
	public class Sprite : Object { }
	public class Collider : Component { }

	public class AudioListener : Component
	{
		public static float volume = 1;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play()
		{
			if (clip != null && AudioListener.volume > 0)
				Console.WriteLine("sound played: " + clip.name);
		}
	}

	public class Animation : Component
	{
		public AnimationClip clip;

		public void Play()
		{
			if (clip != null)
				Console.WriteLine("clip played: " + clip.name);
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	// Moves its object by its velocity each frame.
	public class Rigidbody : Component
	{
		/// <summary>
		/// No gravity acts here, only this velocity. In Unity a Rigidbody falls under gravity by
		/// default.
		/// </summary>
		public Vector3 velocity;
	}
}
