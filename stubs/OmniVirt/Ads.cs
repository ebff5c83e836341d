// Stand-in for the OmniVirt VR ad SDK, not the SDK: no ad is fetched or drawn. A loaded ad is ready at once,
// and a shown one completes after a fixed length of frame time.
using System;
using System.Collections;
using UnityEngine;

namespace OmniVirt {
	public class VRAd {
		const float length = 5f;
		int id;
		string status = "";
		public event Action AdStatusChanged;

		public VRAd(int adSpaceId) {
			id = adSpaceId;
		}

		public void LoadAd() {
			Set("Loading");
			Set("Ready");
		}

		public void Show(bool cardboard) {
			if (!IsReady()) {
				Set("Failed");
				return;
			}
			Set("Showing");
			Engine.StartCoroutine(Play());
		}

		IEnumerator Play() {
			yield return new WaitForSeconds(length);
			Set("Completed");
		}

		public void Unload() {
			status = "";
		}

		public bool IsReady() => status == "Ready";
		public bool IsLoading() => status == "Loading";
		public bool IsShowing() => status == "Showing";
		public bool IsCompleted() => status == "Completed";
		public bool IsFailed() => status == "Failed";

		void Set(string value) {
			status = value;
			Console.WriteLine("ad " + id + ": " + value);
			AdStatusChanged?.Invoke();
		}
	}

	public class BillboardAd {
		int id;

		public BillboardAd(int adSpaceId) {
			id = adSpaceId;
		}

		public void LoadAd(GameObject plane) {
			Console.WriteLine("billboard: ad " + id + " on " + plane.name);
		}
	}
}
