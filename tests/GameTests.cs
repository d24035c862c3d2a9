/*
 * Each test builds a level with Program.Load, runs frames with chosen keys or sends mouse
 * messages, then checks sprite names, x positions, played clips, saved ints and the loaded level;
 * expected positions encode per-frame steps, such as 0.12 for an alien.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is static: the tests stay in one class, which xunit runs in turn.
public class GameTests {
	/// <summary>
	/// Every frame gets the same keys, so a key counts as newly pressed only in the first frame of
	/// a run.
	/// </summary>
	static void Frames(int count, params KeyCode[] keys) {
		for (; count > 0; count--) {
			Engine.Frame(keys);
		}
	}

	static string Sprite(string name) {
		return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	static float X(string name) {
		return GameObject.Find(name).transform.position.x;
	}

	[Fact]
	public void AlienSwapsSpritesWalksLeftAndDiesOnlyToAShell() {
		Program.Load(1);
		Frames(19);
		Assert.Equal("0", Sprite("Alien"));
		Frames(1, KeyCode.Space);
		Assert.Equal("1", Sprite("Alien"));
		Assert.Equal(10 - 20 * 0.12f, X("Alien"), 3);
		Frames(30);
		Assert.Equal(16 - 50 * 0.12f, X("Alien"), 3);
		// Centres 0 apart touch, so the next frame sends OnCollisionEnter2D; the alien still
		// stepping on to -0.12 shows the tank did not kill it.
		GameObject.Find("Alien").transform.position = GameObject.Find("Tank").transform.position;
		Frames(1);
		Assert.Equal(-0.12f, X("Alien"), 3);
	}

	[Fact]
	public void MenuAlienDriftsRightAndGoesOnceOutOfView() {
		Program.Load(0);
		Frames(20);
		Assert.Equal("1", Sprite("AlienMenu"));
		Assert.Equal(-6 + 20 * 0.12f, X("AlienMenu"), 3);
		Frames(110);
		// At 0.12 a frame the aliens from -6, -2 and 2 are at 9.6, 13.6 and 17.6 after 130 frames,
		// so only the first is within |x| 10; it passes 10 five frames later.
		Assert.Single(Engine.objects);
		Frames(5);
		Assert.Empty(Engine.objects);
	}

	[Fact]
	public void RightArrowAndHeldRightButtonDriveAndKeepTheBarrelRaised() {
		Program.Load(1);
		Frames(1, KeyCode.UpArrow);
		Frames(10, KeyCode.RightArrow);
		Assert.Equal(1, X("Tank"), 3);
		Assert.Equal("1", Sprite("Tank"));
		GameObject.Find("RightButton").SendMessage("OnMouseDown");
		Frames(10);
		GameObject.Find("RightButton").SendMessage("OnMouseUp");
		Frames(10);
		Assert.Equal(2, X("Tank"), 3);
	}

	[Fact]
	public void UpArrowPressAndBarrelButtonTapTiltOnce() {
		Program.Load(1);
		Frames(4, KeyCode.UpArrow);
		Assert.Equal("1", Sprite("Tank"));
		GameObject.Find("BarrelButton").SendMessage("OnMouseDown");
		Frames(2);
		Assert.Equal("0", Sprite("Tank"));
	}

	[Fact]
	public void FireButtonTapFiresOneShellAndPlaysTheShootSound() {
		Program.Load(1);
		GameObject.Find("FireButton").SendMessage("OnMouseDown");
		Frames(5);
		var shell = Assert.Single(Engine.objects, o => o.GetComponent<Bullet>() != null);
		// 1.5 + 5 × 10/60 ≈ 2.33: the shell starts at bulletXPos and moves 10/60 in each of the
		// five frames.
		Assert.Equal(1.5f + 5 * 10 / 60f, shell.transform.position.x, 3);
		Assert.Equal(0.2f, shell.transform.position.y, 3);
		Assert.Equal("shoot", GameObject.Find("Tank").GetComponent<AudioSource>().played.Single().name);
	}

	[Fact]
	public void LossCountsThePlayAndLoadsScene4OnlyWhenTheHighscoreIsBeaten() {
		// PlayerPrefs is static and outlives each test, so the highscore is reset first.
		PlayerPrefs.SetInt("highscore", 0);
		int played = PlayerPrefs.GetInt("playCounter", 0);
		Program.Load(1);
		var tank = GameObject.Find("Tank");
		Frames(30, KeyCode.RightArrow);
		while (tank.GetComponent<tankMovement>().alive) {
			Frames(1);
		}
		Assert.Null(tank.GetComponent<Collider2D>());
		Assert.Equal("gameOver", tank.GetComponent<AudioSource>().played.Single().name);
		Assert.Equal(played + 1, PlayerPrefs.GetInt("playCounter", 0));
		Assert.Equal(X("Tank") + 6, X("GameOver"), 3);
		Assert.Equal(2, GameObject.Find("GameOver").transform.position.y, 3);
		float x = X("Tank");
		Frames(55, KeyCode.RightArrow, KeyCode.Space);
		Assert.Equal(x, X("Tank"));
		Assert.Null(GameObject.Find("Bullet"));
		Assert.NotEmpty(Engine.objects);
		Frames(10);
		Assert.Equal(4, Application.loadedLevel);
		// Three is the camera's rounded distance from its start after 30 frames of driving.
		Assert.Equal(3, PlayerPrefs.GetInt("highscore", 0));

		Program.Load(1);
		Frames(30, KeyCode.RightArrow);
		Frames(120);
		// The same drive only equals 3, which does not beat it, so the level stays 1.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(GameObject.Find("GameOver"));
		Assert.Equal(3, PlayerPrefs.GetInt("highscore", 0));
	}

	[Fact]
	public void YesTapLoadsScene5() {
		Program.Load(4);
		GameObject.Find("Yes").SendMessage("OnMouseDown");
		Assert.Equal(5, Application.loadedLevel);
	}
}
