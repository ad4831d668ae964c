/*
 * Integration tests for the riding levels, driven through the engine one frame at a time: each
 * test loads a scene, places pooled objects a set distance ahead of the bike, steps frames and
 * checks what the game manager, player controller and screen report. Ride moves the bike to x -20,
 * away from the road, so only objects that Ahead places meet it. Ys reads the printed screen to
 * find where pieces sit.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Loads the level and moves the bike off the road, where nothing the generator places
	/// reaches it.
	/// </summary>
	private static GameObject Ride(string level)
	{
		Scenes.Load(level);
		var player = GameObject.Find("Player");
		player.transform.position = new Vector3(-20, 0, 0);
		return player;
	}

	/// <summary>
	/// A pooled object placed dy ahead of the bike.
	/// </summary>
	private static GameObject Ahead(string name, float dy)
	{
		// With false, an empty pool makes a new copy instead of returning null, but a name with no
		// pool still gives null and fails on the next line.
		var go = ObjectPool.instance.GetObjectForType(name, false);
		go.transform.position = GameObject.Find("Player").transform.position + new Vector3(0, dy, 0);
		return go;
	}

	/// <summary>
	/// The y of each screen line whose object's name ends so.
	/// </summary>
	private static float[] Ys(string nameEnd)
	{
		// A line such as "car1 (0, 12.5, 0)" splits on '(' and ',' into "car1 ", "0", " 12.5" and
		// " 0)", so index 2 is the y.
		return Engine.Screen().Split('\n').Where(line => line.Split(' ')[0].EndsWith(nameEnd))
			.Select(line => float.Parse(line.Split('(', ',')[2], CultureInfo.InvariantCulture)).ToArray();
	}

	[Fact]
	public void OneMusicPlayerPlaysEachScenesMusic()
	{
		Scenes.Load("MainMenu");
		var handler = AudioHandler.Instance;
		Scenes.Load("Store");
		// The Store scene keeps the menu music playing.
		Assert.Equal("mainBgMusic", handler.audio.clip.name);
		Scenes.Load("Level0");
		// The handler made in MainMenu lives on through two loads, and it is the only object of
		// that name.
		Assert.Same(handler, AudioHandler.Instance);
		Assert.Same(handler.gameObject, GameObject.Find("AudioHandler"));
		Assert.Equal("gameBgMusic", handler.audio.clip.name);
		Assert.True(handler.audio.isPlaying);

		Scenes.Load("MainMenu");
		// This tap hits the music button and turns the music off, so the level's music does not
		// start.
		Tap(-1.5f, 0);
		Scenes.Load("Level1");
		Assert.False(handler.audio.isPlaying);
	}

	[Fact]
	public void EachLevelStreamsItsPiecesAheadAndRecyclesThemBehind()
	{
		var roads = new[] { "roadLevel1", "level2_road", "roadLevel3", "leve4_road" };
		var errors = new StringWriter();
		var stderr = Console.Error;
		Console.SetError(errors);
		for (int level = 0; level < 4; level++)
		{
			Scenes.Load("Level" + level);
			var land = GameObject.Find("land" + (level + 1)).transform;
			float y = land.position.y;
			Engine.Frames(1);
			// Level 0 moves the land 10/5/60 ≈ 0.0333 in one 1/60 s frame; the other levels move
			// it 10/30/60 ≈ 0.0056.
			Assert.Equal(y + 10f / (level == 0 ? 5 : 30) / 60, land.position.y, 4);

			// 600 frames is ten seconds of riding, so pieces have been placed ahead and sent back
			// behind many times over.
			Engine.Frames(600);
			float bike = GameObject.Find("Player").transform.position.y;
			Assert.Equal(3, Ys("land" + (level + 1)).Count(at => at > bike - 20));
			Assert.Equal(3, Ys(roads[level]).Count(at => at > bike - 25));
			// Exactly one car may still be within 30 behind the bike.
			Assert.Single(Ys("car1"), at => at > bike - 30);
			Assert.Equal(3, Ys("Bonus").Length);

			var group = ObjectPool.instance.GetObjectForType("Energy2_4", false).transform;
			// Each group has two variants, and exactly one of them is switched on.
			Assert.Equal(1, Enumerable.Range(0, 2).Count(i => group.GetChild(i).gameObject.activeSelf));
		}
		Console.SetError(stderr);
		Assert.Equal("", errors.ToString());

		// Wood spins on its first start only.
		var decor = Ahead("GroupDecor1Level4", 0);
		Engine.Frames(1);
		var wood = decor.transform.GetChild(0);
		float angle = wood.eulerAngles.z;
		ObjectPool.instance.PoolObject(decor);
		// The pool hands back the copy it got last, so this is the same decor object on its second
		// start.
		Assert.Same(decor, Ahead("GroupDecor1Level4", 0));
		Engine.Frames(1);
		Assert.Equal(angle, wood.eulerAngles.z);
	}

	[Fact]
	public void EnergyRiddenThroughCountsAndAMissedOneLowersItsFactor()
	{
		Ride("Level0");
		var manager = GameManager.GetInstance();
		var label = GameObject.Find("energyLabel").GetComponent<TextMesh>();
		int red = manager.RedEnergy, green = manager.GreenEnergy, blue = manager.BlueEnergy;

		var group = Ahead("Energy2_3", 4).transform;
		// The test follows whichever of the two variants this copy switched on.
		var variant = group.GetChild(group.GetChild(0).gameObject.activeSelf ? 0 : 1);
		Engine.Frames(70);
		Assert.Equal(red + 1, manager.RedEnergy);
		Assert.Equal(green + 1, manager.GreenEnergy);
		Assert.Equal(blue + 1, manager.BlueEnergy);
		// The label shows the sum of the three colours.
		Assert.Equal((red + green + blue + 3).ToString(), label.text);
		for (int i = 0; i < 3; i++)
		{
			Assert.True(variant.GetChild(i).gameObject.audio.isPlaying);
			Assert.False(variant.GetChild(i).gameObject.renderer.enabled);
		}

		PlayerController.isX2 = true;
		Ahead("Energy2_3", 4);
		Engine.Frames(70);
		// With the double bonus on, each colour gains 2, so red goes from red + 1 to red + 3.
		Assert.Equal(red + 3, manager.RedEnergy);
		Assert.Equal(blue + 3, manager.BlueEnergy);

		// A collected group going back to the pool leaves the factors; one never reached lowers them.
		int[] factors = { manager.redEnergyFactor, manager.greenEnergyFactor, manager.blueEnergyFactor };
		ObjectPool.instance.PoolObject(group.gameObject);
		Assert.Equal(factors, new[] { manager.redEnergyFactor, manager.greenEnergyFactor, manager.blueEnergyFactor });
		// Placed 30 ahead, this group is never reached before it goes back to the pool.
		ObjectPool.instance.PoolObject(Ahead("Energy2_3", 30));
		Assert.Equal(factors.Select(f => f - 1), new[] { manager.redEnergyFactor, manager.greenEnergyFactor, manager.blueEnergyFactor });

		// Under the magnet a pickup beside the bike flies to it.
		PlayerController.isX2 = false;
		PlayerController.isMagneetWork = true;
		var pulled = Ahead("Energy1_1", 0).transform;
		pulled.Translate(new Vector3(2.5f, 0, 0));
		Engine.Frames(45);
		// After 45 frames the pickup has reached the bike's x of -20, starting 2.5 to its side,
		// and it is then hidden.
		Assert.Equal(-20, pulled.GetChild(0).GetChild(0).position.x);
		Assert.False(pulled.GetChild(0).GetChild(0).gameObject.renderer.enabled);
	}

	[Fact]
	public void EachRiseOfAFactorToFiveShowsItsPraise()
	{
		Ride("Level0");
		var manager = GameManager.GetInstance();
		var labels = GameObject.Find("xAnimation").GetComponent<XAnimationController>().xLabels;
		manager.redEnergyFactor = manager.blueEnergyFactor = 0;
		foreach (var word in new[] { "GOOD", "EXCELLENT", "VERY COOL", "GREAT", "MAGNIFICENTLY" })
		{
			manager.RedEnergy = 1;
			// Each time the factor reaches five, the next word shows, in this order.
			Assert.Equal(word + " +1", labels[0].text);
		}
		manager.RedEnergy = 3;
		// After the last word the praise stays on it.
		Assert.Equal("MAGNIFICENTLY +1", labels[0].text);
		manager.BlueEnergy = 2;
		// Blue's label is the third one, and its number follows the amount set.
		Assert.Equal("GOOD +2", labels[2].text);
	}

	[Fact]
	public void ATakenBonusAppliesForItsTimeAndANewOneIsPlaced()
	{
		var controller = Ride("Level0").GetComponent<PlayerController>();
		var manager = GameManager.GetInstance();
		var bonus = Ahead("x2Bonus", 2);
		// Two ahead, the bonus is not yet reached after 9 frames; by frame 14 it is taken.
		Engine.Frames(9);
		Assert.False(bonus.collider2D.isTrigger);
		Assert.False(PlayerController.isX2);
		Engine.Frames(5);
		Assert.True(PlayerController.isX2);
		Assert.False(bonus.activeSelf);
		// Taking a bonus places a new one far ahead, above 450.
		Assert.Equal(4, Ys("Bonus").Length);
		Assert.True(Ys("Bonus").Max() > 450);

		Ahead("speedBonus", 2);
		Engine.Frames(14);
		// The speed bonus doubles the controller's speed from 10 to 20.
		Assert.Equal(20, controller.changeSpeed.y);
		int red = manager.RedEnergy;
		Ahead("redEnergyBonus", 4);
		Engine.Frames(14);
		// The red energy bonus adds 5 at once.
		Assert.Equal(red + 5, manager.RedEnergy);
		Engine.Frames(300);
		// After 300 more frames both the double bonus and the speed bonus have run out.
		Assert.False(PlayerController.isX2);
		Assert.Equal(10, controller.changeSpeed.y);
	}

	[Fact]
	public void BonusSpacingShrinksWithTheEnergyFactors()
	{
		Ride("Level0");
		var manager = GameManager.GetInstance();
		var generator = Camera.main.GetComponent<DecorationGenerator>();
		// Green, blue and red factors, and the gap that follows: 150 less 1.5 times the percent.
		float[,] cases = { { 0, 0, 0, 150 }, { 1, 0, 0, 120 }, { 5, 0, 0, 60 }, { 0, 0, 7, 22.5f }, { 2, 0, 1, 105 }, { 1, 1, 1, 112.5f }, { 6, 1, 1, 60 } };
		for (int i = 0; i < cases.GetLength(0); i++)
		{
			manager.greenEnergyFactor = (int)cases[i, 0];
			manager.blueEnergyFactor = (int)cases[i, 1];
			manager.redEnergyFactor = (int)cases[i, 2];
			float last = Ys("Bonus").Max();
			generator.RemoveBonus(ObjectPool.instance.GetObjectForType("x2Bonus", false));
			// The gap is how far the new highest bonus sits above the old one; a gap of 120 means
			// 20 percent, as 150 − 1.5 × 20 = 120.
			Assert.Equal(cases[i, 3], Ys("Bonus").Max() - last, 2);
		}
	}

	[Fact]
	public void ObstaclesHurtAndShakeAHealthBonusHealsAndEmptyShowsTheDialog()
	{
		// The saved hp of 500 becomes the bar's full value, so its scale is health / 500.
		PlayerPrefs.SetFloat("hp", 500);
		var controller = Ride("Level0").GetComponent<PlayerController>();
		var health = controller.healthBar;
		var shake = controller.cameraShake;
		// The 61 frames let any shake from the start finish before the hit.
		Engine.Frames(61);
		Assert.False(shake.enabled);
		float before = health.Health, cameraX = Camera.main.transform.position.x;
		Ahead("car1", 2);
		Engine.Frames(10);
		// One car takes 100 health.
		Assert.Equal(before - 100, health.Health);
		Assert.Equal(health.Health / 500, health.transform.localScale.x);
		Assert.True(shake.enabled);
		Engine.Frames(60);
		Assert.False(shake.enabled);
		// When the shake ends, the camera is back where it started.
		Assert.Equal(cameraX, Camera.main.transform.position.x);

		Ahead("healthBonus", 2);
		Engine.Frames(14);
		Assert.Equal(before + 100, health.Health);
		Assert.Null(GameObject.Find("dialog"));
		controller.damage = 1000;
		Ahead("car1", 2);
		Engine.Frames(10);
		// A hit of 1000 against 600 health leaves 0, not a negative value, and opens the dialog.
		Assert.Equal(0, health.Health);
		Assert.NotNull(GameObject.Find("dialog"));
	}

	[Fact]
	public void TheBikeRidesSteersByTiltAndARoadTilePutsItBackOnItsLine()
	{
		PlayerPrefs.SetInt("moto", 2);
		Scenes.Load("Level0");
		var player = GameObject.Find("Player").transform;
		// The saved bike index 2 chooses the bike2 sprite.
		Assert.Equal("bike2", Sprite("Player"));
		float y = player.position.y;
		Engine.Tilt(0.5f);
		Engine.Frames(30);
		// 30 frames is half a second, so a rise of 5 is 10 units a second forward, and a tilt of
		// 0.5 gives 2.5 sideways.
		Assert.Equal(y + 5, player.position.y, 3);
		Assert.Equal(2.5f, player.position.x, 3);
		Engine.Tilt(0);
		Engine.Frames(120);
		// With the tilt back at 0, the road brings the bike back to x 0.
		Assert.Equal(0, player.position.x);
	}
}
