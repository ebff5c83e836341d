/*
 * Tests the CustomAds banner against a local AdServer. Banner starts the server once on port 8765,
 * clears SEEN and points the banner at the given port, game name and platform. It then runs 0.1
 * seconds so the banner can fetch. The cases cover showing another game's ad, opening the Android
 * or iOS store, skipping an ad for its own game, and a port with no server.
 */
using UnityEngine;
using Xunit;

public partial class GameTests {
	/// <summary>
	/// Static, because xUnit builds a new GameTests for each test and the server must start only
	/// once.
	/// </summary>
	static bool serving;

	CustomAds Banner(int port, string game, bool android = true) {
		if (!serving) {
			AdServer.Start(8765);
			serving = true;
		}
		// The constructor leaves SEEN true, so each banner test clears it before the fetch.
		CustomAds.SEEN = false;
		var banner = GameObject.Find("Banner").GetComponent<CustomAds>();
		banner.url = "http://127.0.0.1:" + port + "/";
		banner.currentGameName = game;
		banner.isAndroid = android;
		Host.Run(0.1f);
		return banner;
	}

	[Fact]
	public void The_banner_shows_another_games_ad_at_its_image_size() {
		var banner = Banner(8765, "Seven Orbs");
		Assert.Contains("shown: Ad container", Said);
		var size = GameObject.Find("Ad image").GetComponent<RectTransform>().sizeDelta;
		// The ad image keeps the served image's size, 400 by 240.
		Assert.Equal((400f, 240f), (size.x, size.y));
		banner.OpenStore();
		Assert.Contains("url: market://details?id=com.example.skyrafts", Said);
		Engine.pressed.Add("Escape");
		Host.Run(0.1f);
		Assert.Contains("hidden: Ad container", Said);
	}

	[Fact]
	public void An_iOS_build_opens_the_App_Store() {
		Banner(8765, "Seven Orbs", false).OpenStore();
		Assert.Contains("url: itms-apps://itunes.apple.com/app/id0000000001", Said);
	}

	[Fact]
	public void Asking_as_the_ads_own_game_shows_nothing() {
		Banner(8765, "Sky Rafts");
		// An ad for the banner's own game marks SEEN yet shows no container.
		Assert.True(CustomAds.SEEN);
		Assert.DoesNotContain("Ad container", Said);
	}

	[Fact]
	public void With_no_server_nothing_shows_and_the_next_load_asks_again() {
		// Nothing listens on 8766, so the fetch fails and SEEN stays false.
		Banner(8766, "Seven Orbs");
		Assert.False(CustomAds.SEEN);
		Assert.DoesNotContain("Ad container", Said);
	}
}
