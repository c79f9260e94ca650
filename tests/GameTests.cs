/*
 * Drives the example scene through xUnit tests, one frame per Example.Run line, and checks the
 * player's transform, the current folder's files and the status line that Run returns. The
 * constructor gives each test a new scene and a fresh temporary current directory, so a save file
 * written by one test never reaches another. Menu buttons are hit by click coordinates: the tests
 * use 50,50 for saving, 50,80 for loading and 50,110 for exiting, once Escape has opened the menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so all tests stay in this one class and run one at a time.
public class GameTests {

	public GameTests () {
		// A new folder per test keeps saveData.gd out of every other test, so the no-save-file
		// case starts empty.
		var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		Example.Scene();
		Example.Run(""); // the first frame lands the player on the floor
	}

	static Vector3 Position { get { return Example.player.transform.position; } }

	[Fact]
	public void WalkAndJump () {
		Example.Run("Vertical=1");
		// The expected shift after a single 0.02 s frame with the axis at 1, checked to four
		// decimal places.
		Assert.Equal(0.12, Position.z, 4);
		Example.Run("Horizontal=-1");
		Assert.Equal(-0.12, Position.x, 4);
		Example.Run("Jump");
		Assert.True(Position.y > 0);
		// The bound of 100 frames ends the loop even if the player never lands, and the assert
		// then fails.
		for (int i = 0; i < 100 && Position.y > 0; i++) Example.Run("");
		Assert.Equal(0, Position.y);
	}

	[Fact]
	public void TiltedPlayerWalksLevel () {
		Example.player.transform.rotation = System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.UnitX, -0.5f);
		Example.Run("Vertical=1");
		Assert.True(Position.z > 0);
		Assert.Equal(0, Position.y);
	}

	[Fact]
	public void EscapeTogglesMenuMouseLookAndCursorTogether () {
		Assert.Contains("menu hidden cursor hidden mouselook on gui []", Example.Run(""));
		Assert.Contains("menu shown cursor shown mouselook off gui [Menu, Save Game, Load Game, Exit Game]", Example.Run("Escape"));
		Assert.Contains("menu hidden cursor hidden mouselook on gui []", Example.Run("Escape"));
	}

	[Fact]
	public void LoadGameReturnsToTheSavedPlace () {
		Example.Run("Vertical=1");
		Example.Run("Escape");
		Example.Run("click=50,50");
		var saved = Position;
		Example.Run("Vertical=1");
		Assert.NotEqual(saved, Position);
		Example.Run("click=50,80");
		Assert.Equal(saved, Position);
		var plain = new[] { saved.x, saved.y, saved.z }.SelectMany(f => BitConverter.GetBytes(f));
		// Only the first 12 bytes are compared, which is the length of x, y and z as raw floats;
		// the file must not start with them.
		Assert.False(File.ReadAllBytes("saveData.gd").Take(12).SequenceEqual(plain));
	}

	[Fact]
	public void LoadWithoutSaveFileAndClickWithMenuClosedDoNothing () {
		Example.Run("click=50,50");
		Assert.False(File.Exists("saveData.gd"));
		Example.Run("Escape");
		Example.Run("Vertical=1");
		var before = Position;
		Example.Run("click=50,80");
		Assert.Equal(before, Position);
	}

	[Fact]
	public void ExitGameQuits () {
		Example.Run("Escape");
		Assert.False(Application.quit);
		Example.Run("click=50,110");
		Assert.True(Application.quit);
	}

	[Fact]
	public void CodeWallFlickersThroughTheCodeTextures () {
		var shown = new List<string>();
		for (int i = 0; i < 30; i++) {
			Example.Run("");
			shown.Add(Example.Texture(Example.wall));
		}
		// The first five frames are skipped, where the wall may still show no texture.
		var afterDelay = shown.Skip(5).ToList();
		Assert.All(afterDelay, t => Assert.Contains(t, new[] { "code 1", "code 2", "code 3" }));
		Assert.True(afterDelay.Distinct().Count() > 1);
		// one ordered cycle after another
		var order = shown.Where((t, i) => t != "none" && (i == 0 || t != shown[i - 1])).Take(4);
		Assert.Equal(new[] { "code 1", "code 2", "code 3", "code 1" }, order);
		// The last two numbers in the status line are the wall material's texture scale, so it
		// must be 20 by 20.
		Assert.Contains(" 20x20", Example.Run(""));
	}

	[Fact]
	public void ScreenAlwaysShowsNotAvailable () {
		Assert.Equal("not available", Example.Texture(Example.screen));
		var set = Example.screen.GetComponent<SetTexture>();
		Example.screen.GetComponent<Renderer>().material.SetTexture("_MainTex", set.texture_with_code);
		Example.Run("");
		Assert.Equal("not available", Example.Texture(Example.screen));
	}
}
