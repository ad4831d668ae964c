/*
 * Tests for the bike store: swiping moves the camera in steps of 8 between bikes, and letting go
 * eases it to the nearest one. Buying takes the price from the saved coins and chooses the bike,
 * and Escape or the back button returns to MainMenu.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Play
{
	private static float CameraX()
	{
		return Camera.main.transform.position.x;
	}

	[Fact]
	public void SwipeMovesTheCameraAndReleaseSnapsToTheBikeInRange()
	{
		Scenes.Load("Store");
		Engine.Swipe(-100);
		// Swiping -100 moves the camera 5 to the right, and back and select are hidden while it
		// moves.
		Assert.Equal(5, CameraX(), 3);
		Assert.Null(GameObject.Find("back"));
		Assert.Null(GameObject.Find("select"));

		Engine.Frames(5);
		Assert.InRange(CameraX(), 5.1f, 7.9f);
		Assert.Null(GameObject.Find("select"));
		Engine.Frames(35);
		// 5 is nearer 8 than 0, so the camera settles on the second bike.
		Assert.Equal(8, CameraX());
		Assert.NotNull(GameObject.Find("back"));
		Assert.NotNull(GameObject.Find("select"));
		Assert.Equal("buy", Sprite("select"));

		// The first bike is bought and chosen; the others show price and coin.
		Assert.NotNull(GameObject.Find("tick0"));
		Assert.Null(GameObject.Find("price0"));
		Assert.Equal("50000", GameObject.Find("price1").GetComponent<TextMesh>().text);
		Assert.NotNull(GameObject.Find("coin1"));
		Assert.Null(GameObject.Find("tick1"));
		Assert.Equal("2000 HP", GameObject.Find("hp2").GetComponent<TextMesh>().text);

		Engine.Swipe(200);
		Engine.Frames(40);
		// A swipe of 200 from 8 leaves the camera at -2, and it settles on the first bike at 0.
		Assert.Equal(0, CameraX());
		Assert.Equal("select", Sprite("select"));
	}

	[Fact]
	public void BuyingTakesTheCoinsAndSelectingSavesTheBike()
	{
		PlayerPrefs.SetInt("money", 60000);
		Scenes.Load("Store");
		Engine.Swipe(-160);
		Engine.Frames(30);
		Tap(2, -4);
		Assert.Equal("buyPressed", Sprite("select"));
		Engine.Frames(1);
		// 60000 less the price of 50000 leaves 10000, and the second bike's 1500 hp is saved with
		// it.
		Assert.Equal("10000", GameObject.Find("money").GetComponent<TextMesh>().text);
		Assert.Contains("money=10000", Saved());
		Assert.Contains("moto=1", Saved());
		Assert.Contains("hp=1500", Saved());
		Assert.NotNull(GameObject.Find("tick1"));
		Assert.Null(GameObject.Find("tick0"));
		Assert.Null(GameObject.Find("price1"));

		// Too few coins for the third bike: grey, and a tap buys nothing.
		Engine.Swipe(-160);
		Engine.Frames(30);
		// 10000 coins are too few for the third bike, so the button is grey.
		Assert.Equal(Color.grey, ((SpriteRenderer)GameObject.Find("select").renderer).color);
		Tap(2, -4);
		Assert.Contains("money=10000", Saved());
		Assert.NotNull(GameObject.Find("price2"));

		// A bike already bought is chosen again with a tap.
		Engine.Swipe(320);
		Engine.Frames(30);
		Tap(2, -4);
		Engine.Frames(1);
		Assert.Contains("moto=0", Saved());
		Assert.Contains("hp=1000", Saved());
		Assert.NotNull(GameObject.Find("tick0"));
		Assert.Null(GameObject.Find("tick1"));

		Engine.Key(KeyCode.Escape);
		Engine.Frames(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Scenes.Load("Store");
		Tap(-2, -4);
		Engine.Frames(10);
		// The back button waits before loading: not yet done after 10 frames, but done by 15.
		Assert.Equal("Store", Application.loadedLevelName);
		Engine.Frames(5);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
