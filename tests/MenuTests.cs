/*
 * Tests for the main menu's music and sound buttons: each tap switches its sprite, the matching
 * audio and a saved 0 or 1, and the choice is read back after the engine restarts and the menu
 * loads again.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MusicTapSwitchesMusicOffAndOnAndTheChoiceHolds()
	{
		Scenes.Load("MainMenu");
		var music = GameObject.Find("AudioHandler").audio;
		Assert.Equal("mainBgMusic", music.clip.name);
		Assert.True(music.isPlaying);

		// The music button sits at (-1.5, 0), and the sound button at (1.5, 0).
		Tap(-1.5f, 0);
		Assert.Equal("musicOff", Sprite("musicButton"));
		Assert.False(music.isPlaying);
		Assert.False(GameObject.Find("musicButton").audio.isPlaying);
		Assert.Contains("isMusic=0", Saved());

		// The saved file is kept through End, so the reload shows whether the choice was kept.
		Engine.End();
		Scenes.Load("MainMenu");
		Assert.Equal("musicOff", Sprite("musicButton"));
		Assert.False(GameObject.Find("AudioHandler").audio.isPlaying);

		Tap(-1.5f, 0);
		Assert.Equal("musicOn", Sprite("musicButton"));
		Assert.True(GameObject.Find("AudioHandler").audio.isPlaying);
		Assert.True(GameObject.Find("musicButton").audio.isPlaying);
		Assert.Contains("isMusic=1", Saved());
	}

	[Fact]
	public void SoundTapSwitchesEffectsOffAndOn()
	{
		Scenes.Load("MainMenu");
		Tap(1.5f, 0);
		Assert.Equal("soundOff", Sprite("soundButton"));
		Assert.False(GameObject.Find("soundButton").audio.isPlaying);
		Assert.Contains("sound_key=0", Saved());

		// The store's back button plays no effect while effects are off.
		Scenes.Load("Store");
		// The store's back button sits at (-2, -4).
		Tap(-2, -4);
		Assert.False(GameObject.Find("back").audio.isPlaying);

		Engine.End();
		Scenes.Load("MainMenu");
		Assert.Equal("soundOff", Sprite("soundButton"));
		Tap(1.5f, 0);
		Assert.Equal("soundOn", Sprite("soundButton"));
		Assert.True(GameObject.Find("soundButton").audio.isPlaying);
		Assert.Contains("sound_key=1", Saved());

		Scenes.Load("Store");
		Tap(-2, -4);
		Assert.True(GameObject.Find("back").audio.isPlaying);
	}
}
