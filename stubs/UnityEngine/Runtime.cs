// Stand-in for Unity's engine (not Unity): time, screen, input, camera and application.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public const float Step = 0.02f;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance()
		{
			deltaTime = Step * timeScale;
			time += deltaTime;
			// realtimeSinceStartup grows by the fixed step each frame, ignoring timeScale, instead
			// of following the wall clock as Unity's does.
			realtimeSinceStartup += Step;
		}

		internal static void Reset()
		{
			timeScale = 1;
			deltaTime = time = realtimeSinceStartup = 0;
		}
	}

	// A phone held sideways.
	public static class Screen
	{
		public static int width => 800;
		public static int height => 480;
		public static float dpi => 160;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
	}

	public static class Input
	{
		public static int touchCount => Engine.Touches.Count;
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= Engine.Touches.Count) throw new ArgumentException("Index out of bounds.");
			return Engine.Touches[index];
		}
		public static bool GetKey(KeyCode key) => Engine.KeysHeld.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Engine.KeysDown.Contains(key);
		/// <summary>
		/// Only "Vertical" is read, from the arrow keys; any other axis, Horizontal included, gives
		/// 0, where Unity reads its input settings.
		/// </summary>
		public static float GetAxisRaw(string axis) =>
			axis == "Vertical" ? (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0) : 0;
	}

	// Orthographic only.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject o in Engine.objects)
					if (o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		float UnitsPerPixel => 2 * orthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 offset = new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, 0);
			Vector3 world = transform.position + transform.rotation * offset;
			world.z = transform.position.z + p.z;
			return world;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, p.z - transform.position.z);
		}
	}

	public static class Application
	{
		public static bool isEditor => false;
		public static int loadedLevel => Engine.LoadedLevel;
		public static void LoadLevel(int index) => Engine.RequestLoad(index, false);
		public static void LoadLevelAdditive(int index) => Engine.RequestLoad(index, true);
		public static void Quit() => Engine.QuitRequested = true;
	}
}
