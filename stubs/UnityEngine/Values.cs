// Stand-in for the Unity engine's values and services, not the engine: input from Engine, a fixed frame
// time, and the screen and speakers as lines on the console.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index but 0 or 1 gives z, unlike Unity, which throws for an index outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r, g, b;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02, unlike Unity, where it is the last frame's measured length.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum KeyCode { Space, Escape, Keypad0 }

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
	}

	public static class Input {
		public static int touchCount => Engine.taps;

		public static bool GetKeyDown(KeyCode key) {
			return Engine.pressed.Contains(key.ToString());
		}

		public static bool GetButtonDown(string buttonName) {
			return Engine.pressed.Contains(buttonName);
		}

		public static float GetAxis(string axisName) {
			return Engine.axes.GetValueOrDefault(axisName);
		}

		/// <summary>
		/// The index is ignored and every touch reads as just begun, unlike Unity, which reports
		/// each finger's real phase.
		/// </summary>
		public static Touch GetTouch(int index) {
			return new Touch { phase = TouchPhase.Began };
		}
	}

	public static class QualitySettings {
		public static int antiAliasing;
	}

	public static class RenderSettings {
		static Material sky;

		public static Material skybox {
			get => sky;
			set {
				sky = value;
				Console.WriteLine("skybox: " + value.name);
			}
		}
	}

	public static class Application {
		public static void Quit() {
			Engine.quit = true;
			Console.WriteLine("quit");
		}

		public static void OpenURL(string url) {
			Console.WriteLine("url: " + url);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine("log: " + message);
		}
	}

	public static class JsonUtility {
		public static T FromJson<T>(string json) {
			return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
		}
	}
}
