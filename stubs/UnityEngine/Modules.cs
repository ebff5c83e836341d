// Stand-in for the Unity engine's UI, scene and networking modules, not the engine: UI values print when
// they change, scenes load through Engine, and web requests are plain HTTP GETs with .NET's HttpClient.
using System;
using System.Buffers.Binary;
using System.Net.Http;
using System.Text;

namespace UnityEngine.UI {
	public class Image : Component {
		public float fillAmount;
		public Sprite sprite;
	}

	public class Text : Component {
		string shown;

		public string text {
			get => shown;
			set {
				if (value != shown) {
					Console.WriteLine("text: " + value);
				}
				shown = value;
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.next = sceneName;
		}

		public static Scene GetActiveScene() {
			return new Scene { name = Engine.scene };
		}
	}
}

namespace UnityEngine.Networking {
	public class UnityWebRequest {
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		string url;
		public DownloadHandler downloadHandler = new DownloadHandler();
		public bool isNetworkError;
		public string error;

		/// <summary>
		/// The method is ignored and every request here is a GET, unlike Unity, which sends the
		/// given verb.
		/// </summary>
		public UnityWebRequest(string url, string method) {
			this.url = url;
		}

		public static UnityWebRequest Get(string uri) {
			return new UnityWebRequest(uri, "GET");
		}

		/// <summary>
		/// Blocks until the reply arrives and returns the request, unlike Unity, which returns an
		/// async operation to yield on.
		/// </summary>
		public UnityWebRequest SendWebRequest() {
			try {
				var response = client.GetAsync(url).Result;
				downloadHandler.data = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) {
					error = "HTTP " + (int)response.StatusCode;
				}
			} catch (Exception e) {
				isNetworkError = true;
				error = e.InnerException?.Message ?? e.Message;
			}
			return this;
		}

		public void Dispose() {
		}
	}

	public class DownloadHandler {
		public byte[] data = new byte[0];
		public string text => Encoding.UTF8.GetString(data);
	}

	public class DownloadHandlerTexture : DownloadHandler {
		public static Texture2D GetContent(UnityWebRequest www) {
			var d = www.downloadHandler.data;
			if (d.Length < 24 || BinaryPrimitives.ReadUInt64BigEndian(d) != 0x89504E470D0A1A0A) {
				throw new FormatException("The downloaded data is not a PNG image.");
			}
			return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(d.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(d.AsSpan(20)));
		}
	}
}
