/*
 * Provides the shared setup, the scene helpers and the gameplay tests for GameTests. The
 * constructor resets the static game state the tests read, sends console output to a StringWriter
 * that Said exposes, and starts the host. Assertions then search that log. Load, Stand and Leave
 * each act and then run 0.1 seconds so that triggers can fire. Altar combines them to place a
 * given set of caught orbs.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public partial class GameTests {
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		SpawnBalls.ESFERAS = new int[7];
		PonerEsferas.puestas = new int[7];
		Move.POS = 0;
		Move.COMPLETAS = Move.FINAL = false;
		Move.isFirst = true;
		CustomAds.SEEN = true;
		Engine.quit = false;
		Engine.axes.Clear();
		Host.look = Vector3.zero;
		System.Console.SetOut(output);
		Host.Start();
	}

	string Said => output.ToString();
	static Transform Player => GameObject.FindWithTag("Player").transform;

	static void Load(string scene) {
		Engine.Load(scene);
		Host.Run(0.1f);
	}

	static void Stand(string name) {
		var p = GameObject.Find(name).transform.position;
		// Y is set to 0 so that the player stands on the ground below the target.
		Player.position = new Vector3(p.x, 0f, p.z);
		Host.Run(0.1f);
	}

	static void Altar(params int[] caught) {
		// The array itself is assigned to ESFERAS, and after two seconds at the altar the placed
		// pattern must equal it.
		SpawnBalls.ESFERAS = caught;
		Load("Inside");
		Stand("Altar");
		Host.Run(2f);
		Assert.Equal(caught, PonerEsferas.puestas);
	}

	static void Leave() {
		Player.position = Vector3.zero;
		Host.Run(0.1f);
	}

	[Fact]
	public void The_stick_walks_along_the_heads_yaw_and_a_jump_comes_back_down() {
		Host.Run(0.1f);
		Assert.Contains("sound: Player plays groundHit", Said);
		// A yaw of 90 turns forward into +x, so about 6 units are walked in one second while z and
		// y stay at 0.
		Host.look = new Vector3(30f, 90f, 0f);
		Engine.axes["Vertical"] = 1f;
		Host.Run(1f);
		Assert.Equal(6f, Player.position.x, 0.2f);
		Assert.Equal(0f, Player.position.z, 0.01f);
		Assert.Equal(0f, Player.position.y);
		Engine.axes.Clear();
		Engine.pressed.Add("Jump");
		Host.Run(0.2f);
		Assert.True(Player.position.y > 1f);
		Host.Run(6f);
		Assert.Equal(0f, Player.position.y);
		Assert.Contains("hidden: poster", Said);
		Load("Inside");
		// Shown only once, although a new scene was loaded.
		Assert.Single(Regex.Matches(Said, "shown: poster"));
	}

	[Fact]
	public void The_spawn_follows_POS_and_the_summoning_sky_shows_until_the_ending() {
		Move.POS = 5;
		Move.COMPLETAS = true;
		Load("Inside");
		// With POS 5, Inside spawns the player at (5, -5).
		Assert.Equal((5f, -5f), (Player.position.x, Player.position.z));
		Assert.Contains("skybox: summoning sky", Said);
		Assert.Contains("sound: Inside plays summoning", Said);
		Move.FINAL = true;
		// Clears the log so that only the Out load is checked for a skybox.
		output.GetStringBuilder().Clear();
		Load("Out");
		Assert.Equal((0f, 16f), (Player.position.x, Player.position.z));
		Assert.DoesNotContain("skybox", Said);
	}

	[Fact]
	public void Gazing_at_the_footsteps_toggles_auto_walk_and_a_character_stops_it() {
		Host.Run(0.1f);
		var steps = GameObject.Find("footsteps").GetComponent<SpriteRenderer>();
		// A pitch of 45 gazes at the footsteps, which turns auto-walk on and tints them green.
		Host.look = new Vector3(45f, 0f, 0f);
		Host.Run(1f);
		Assert.Equal(new Color(0f, 1f, 0f), steps.color);
		Assert.Equal(3.6f, Player.position.z, 0.1f);
		// Looking away at 80 and back again toggles auto-walk off. Z ends near 4 rather than
		// growing for the whole extra 0.6 seconds.
		Host.look = new Vector3(80f, 0f, 0f);
		Host.Run(0.1f);
		Host.look = new Vector3(45f, 0f, 0f);
		Host.Run(0.5f);
		Assert.Equal(new Color(0f, 0f, 0f), steps.color);
		Assert.Equal(4f, Player.position.z, 0.1f);
		Host.look = new Vector3(80f, 0f, 0f);
		Leave();
		Host.look = new Vector3(45f, 0f, 0f);
		Host.Run(0.1f);
		Assert.Equal(new Color(0f, 1f, 0f), steps.color);
		// A level gaze toward yaw -45 lets auto-walk carry the player into a character's trigger,
		// and the dialog turns the walking off.
		Host.look = new Vector3(0f, -45f, 0f);
		Host.Run(3f);
		Assert.Contains("shown: Dialog", Said);
		Assert.Equal(new Color(0f, 0f, 0f), steps.color);
	}

	[Fact]
	public void Two_seconds_in_a_door_loads_its_scene_at_the_matching_spawn() {
		Host.Run(0.1f);
		Stand("Door to Inside");
		Host.Run(2f);
		Assert.Equal(1, Move.POS);
		Assert.Equal("Inside", SceneManager.GetActiveScene().name);
		Assert.Equal((0f, -10f), (Player.position.x, Player.position.z));
	}

	[Fact]
	public void Leaving_a_door_early_hides_its_bar_and_the_next_try_starts_from_zero() {
		Host.Run(0.1f);
		Stand("Door to Inside");
		Host.Run(1.5f);
		Leave();
		Assert.Contains("hidden: Door to Inside bar", Said);
		Stand("Door to Inside");
		// Had progress been kept, 1.5 plus 1.5 seconds would pass the two-second limit. The scene
		// stays Out, which shows the timer restarted.
		Host.Run(1.5f);
		Assert.Equal("Out", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void A_character_talks_while_the_player_stands_in_its_trigger() {
		Host.Run(0.1f);
		Stand("Goku talk");
		Assert.Contains("shown: Dialog", Said);
		Assert.Contains("text: Seven orbs are hidden on this island.", Said);
		Assert.Equal("Goku talk", GameObject.Find("Image").GetComponent<Image>().sprite.name);
		Leave();
		Assert.Contains("hidden: Dialog", Said);
	}

	[Fact]
	public void No_dialog_shows_after_the_ending() {
		Move.COMPLETAS = Move.FINAL = true;
		Load("Inside");
		Stand("Roshi");
		Assert.DoesNotContain("Dialog", Said);
	}

	[Fact]
	public void The_orbs_appear_at_distinct_spawners_one_every_quarter_second() {
		// The first orb appears between 0.24 and 0.28 seconds.
		Host.Run(0.24f);
		Assert.DoesNotContain("shown: Orb", Said);
		Host.Run(0.04f);
		Assert.Single(Regex.Matches(Said, "shown: Orb"));
		Host.Run(10f);
		var spots = Regex.Matches(Said, @"shown: Orb (\d) at (.*)").Select(m => m.Groups[2].Value).ToList();
		// Five orbs, each at a different spawner.
		Assert.Equal(5, spots.Distinct().Count());
	}

	[Fact]
	public void A_placed_orb_is_not_spawned_again() {
		PonerEsferas.puestas[2] = 1;
		Host.Run(10f);
		// Marking orb 2 as placed leaves only four orbs.
		Assert.Equal(4, Regex.Matches(Said, "shown: Orb").Count);
		Assert.DoesNotContain("shown: Orb 2", Said);
	}

	[Fact]
	public void Touching_an_orb_catches_it_and_it_stays_hidden_after_a_load() {
		Load("Inside");
		Stand("ESF5");
		Assert.Equal(1, SpawnBalls.ESFERAS[4]);
		Assert.Contains("sound: trigger plays orb 4", Said);
		// The orb is caught at once, but it is hidden only within 0.3 seconds.
		Assert.DoesNotContain("hidden: ESF5", Said);
		Host.Run(0.3f);
		Assert.Contains("hidden: ESF5", Said);
		Load("Inside");
		Assert.Null(GameObject.Find("ESF5"));
	}

	[Fact]
	public void The_altar_places_the_caught_orbs_and_seven_complete_it_once() {
		Altar(1, 1, 1, 1, 1, 1, 1);
		Assert.True(Move.COMPLETAS);
		Load("Inside");
		Assert.NotNull(GameObject.Find("Placed 6"));
		Stand("Altar");
		Host.Run(2f);
		// A second visit to a completed altar does not play complete again.
		Assert.Single(Regex.Matches(Said, "sound: Altar plays complete"));
	}

	[Fact]
	public void Six_orbs_on_the_altar_do_not_complete_it() {
		Altar(1, 1, 1, 1, 1, 0, 1);
		Assert.False(Move.COMPLETAS);
		Assert.DoesNotContain("plays complete", Said);
	}

	[Fact]
	public void The_summoning_ending_runs_its_timeline() {
		Move.COMPLETAS = true;
		Host.Run(0.1f);
		Assert.Contains("shown: Dragon", Said);
		Assert.Contains("sound: Summoning plays thunder", Said);
		Assert.Null(GameObject.Find("Goku talk"));
		Assert.Equal(GameObject.Find("Goku mark").transform.position, GameObject.Find("Goku").transform.position);
		Stand("Summoning");
		Assert.False(GameObject.Find("Barrier").GetComponent<BoxCollider>().isTrigger);
		// makeWish plays between 1.8 and 2 seconds after the player stands in Summoning.
		Host.Run(1.8f);
		Assert.DoesNotContain("makeWish", Said);
		Host.Run(0.2f);
		Assert.Contains("sound: Summoning plays makeWish", Said);
		Host.Run(8f);
		Assert.Contains("sound: Summoning plays grantWish", Said);
		Host.Run(8f);
		Assert.Contains("shown: Flash", Said);
		Assert.Contains("sound: Summoning plays dbFlies", Said);
		Assert.Contains("shown: Krillin", Said);
		Host.Run(0.25f);
		Assert.Contains("hidden: Flash", Said);
		Assert.Contains("skybox: wish sky", Said);
		Assert.Contains("hidden: Dragon", Said);
		Assert.Null(GameObject.Find("Barrier"));
		Assert.True(Move.FINAL);
	}

	[Fact]
	public void Gotenks_jumps_beside_a_random_spot_every_ten_seconds_and_walks_to_it() {
		Host.Run(10.1f);
		var gotenks = GameObject.Find("Gotenks").GetComponent<Gotenks>();
		Assert.Contains("sound: Gotenks plays gotenks", Said);
		Assert.Matches("^spot[1-4]$", gotenks.target.gameObject.name);
		var d = gotenks.transform.position - gotenks.target.position;
		// Gotenks sits between 4.8 and 4.99 units along x from its target spot, with no offset in
		// z.
		Assert.InRange(d.x, 4.8f, 4.99f);
		Assert.Equal(0f, d.z, 0.01f);
	}

	[Fact]
	public void Trunks_plays_one_of_three_clips_every_half_second() {
		Host.Run(5.1f);
		// 5.1 seconds at one clip every half second gives 10 clips.
		Assert.Equal(10, Regex.Matches(Said, "sound: Trunks plays trunks [123]\n").Count);
	}

	[Fact]
	public void The_TV_is_on_while_the_player_is_in_its_trigger() {
		Host.Run(0.1f);
		Stand("TV");
		// Screen exists only while the player stands in the TV trigger.
		Assert.NotNull(GameObject.Find("Screen"));
		Leave();
		Assert.Null(GameObject.Find("Screen"));
	}
}
