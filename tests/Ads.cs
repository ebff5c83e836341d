/*
 * Tests the rewarded ad that Roshi offers in the Inside scene. Standing at Roshi shows an ad,
 * which mutes the music and freezes movement. When the ad finishes or fails, the sixth orb is
 * granted and control comes back. A later visit in the same load shows no ad. The other tests
 * check that Escape quits only when no ad is showing, and that the billboard places its ad at
 * start.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public partial class GameTests {
	void AssertRewarded() {
		// Index 5 is the sixth orb, which is why ESF6 must be hidden.
		Assert.Equal(1, SpawnBalls.ESFERAS[5]);
		Assert.Contains("hidden: ESF6", Said);
		Assert.Equal("You truly are a patient person.", GameObject.Find("Roshi").GetComponent<Dialogo>().text);
		Assert.Equal(1f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
		Assert.Contains("sound: AdController plays reward", Said);
		Assert.True(Move.canMove);
	}

	[Fact]
	public void Standing_at_Roshi_shows_the_ad_that_earns_the_sixth_orb_once_a_load() {
		Load("Inside");
		Stand("Roshi");
		Host.Run(3f);
		Assert.Contains("ad 1438: Showing", Said);
		Assert.Equal(0f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
		Assert.False(Move.canMove);
		// Escape during the ad must not quit. The reward lands between 4.8 and 5 seconds after
		// this point, and the two runs bracket that moment.
		Engine.pressed.Add("Escape");
		Host.Run(4.8f);
		Assert.False(Engine.quit);
		Assert.DoesNotContain("reward", Said);
		Host.Run(0.2f);
		AssertRewarded();
		Leave();
		Stand("Roshi");
		Host.Run(3f);
		// After leaving and standing again, the log still holds a single Showing, so the ad is
		// offered once per load.
		Assert.Single(Regex.Matches(Said, "Showing"));
	}

	[Fact]
	public void A_failed_ad_gives_the_same_reward() {
		Load("Inside");
		// Unloading vrAd makes the ad fail, which sends the test down the failure path.
		GameObject.Find("AdController").GetComponent<AdNetworkControl>().vrAd.Unload();
		Stand("Roshi");
		Host.Run(3f);
		Assert.Contains("ad 1438: Failed", Said);
		AssertRewarded();
	}

	[Fact]
	public void Escape_quits_when_no_ad_shows() {
		Load("Inside");
		Engine.pressed.Add("Escape");
		Host.Run(0.1f);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void The_billboard_loads_its_ad_onto_its_plane_at_start() {
		Host.Run(0.1f);
		Assert.Contains("billboard: ad 2104 on Billboard plane", Said);
	}
}
