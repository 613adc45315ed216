/*
 * Checks the Tools helpers that scale GUI rects, textures and sizes to the screen, resample
 * textures, format track times and animate the loading dots. At 1920x1080 each scaled value comes
 * out 1.5 times its input: 72 becomes 108 and 128 becomes 192.
 */
using Player;
using UnityEngine;
using Xunit;

public class ToolsTests : Play
{
	[Fact]
	public void ResizeGUIScalesRectsPlainOrSquareAndTexturesSquare()
	{
		Start("screen 1920 1080");
		Rect plain = Tools.ResizeGUI(new Rect(100, 100, 100, 100));
		Assert.Equal(new[] { 150f, 150f, 150f, 150f }, new[] { plain.x, plain.y, plain.width, plain.height });
		// With both flags the 200x100 rect comes back 150 wide and 150 high, so its scaled height
		// sets the square side.
		Rect square = Tools.ResizeGUI(new Rect(0, 0, 200, 100), true, true);
		Assert.Equal(new[] { 150f, 150f, 150f }, new[] { square.x, square.width, square.height });
		Texture2D texture = Tools.ResizeGUI(new Texture2D(10, 72), 1);
		Assert.Equal(new[] { 108, 108 }, new[] { texture.width, texture.height });
	}

	[Fact]
	public void ScaleHeightAndWidthFollowTheScreen()
	{
		Start("wait 2\nscreen 1920 1080\nwait 1");
		Assert.Equal(108, Tools.ScaleHeight(72, true));
		Assert.Equal(192, Tools.ScaleWidth(128, true));
		// Without the flag the height is returned unscaled.
		Assert.Equal(72, Tools.ScaleHeight(72));
		Assert.Equal(new[] { 45, 45 }, new[] { Tools.GetGUISkin().button.fontSize, Tools.GetGUISkin().label.fontSize });
	}

	[Fact]
	public void ScaleTextureSamplesTheSourceAlongEachRow()
	{
		Texture2D source = new Texture2D(2, 2);
		source.wrapMode = TextureWrapMode.Clamp;
		source.SetPixels(new[] { Color.black, Color.white, Color.black, Color.white });
		Color[] result = Tools.ScaleTexture(source, 4, 2).GetPixels();
		for (int row = 0; row < 2; row++)
			Assert.Equal(new[] { 0f, 0f, 0.5f, 1f }, new[] { result[row * 4].r, result[row * 4 + 1].r, result[row * 4 + 2].r, result[row * 4 + 3].r });
	}

	[Fact]
	public void TrackTimesFormatFromSecondsAndFromMilliseconds()
	{
		Assert.Equal("01:15:432", Tools.GetTrackTimeFormat(75.4321f));
		Assert.Equal("01:15:432", Tools.GetTrackTimeFormat(75432L));
		// 3661 seconds gives 61 minutes, so minutes do not roll over into hours.
		Assert.Equal("61:01:000", Tools.GetTrackTimeFormat(3661f));
	}

	[Fact]
	public void TheLoadingDotsCycleWithRealTime()
	{
		Start(string.Empty);
		Assert.Equal(string.Empty, Tools.GetLoadingAnimatedDot());
		Run("wait 0.2");
		Assert.Equal(".", Tools.GetLoadingAnimatedDot());
		Run("wait 0.2");
		Assert.Equal("..", Tools.GetLoadingAnimatedDot());
		Run("wait 0.2");
		Assert.Equal("...", Tools.GetLoadingAnimatedDot());
		// The dots keep cycling while paused, and after three dots the next step is empty.
		Run("pause\nwait 0.2");
		Assert.Equal(string.Empty, Tools.GetLoadingAnimatedDot());
	}
}
