/*
 * Covers the ride itself: Bezier path sampling, the arcade track mesh built along the path and
 * extended near its end, and an arcade crash with its results, record and sharing. It also covers
 * finishing and crashing on a time-attack track, a second contact, and steering by tilt or touch.
 * Runs are driven by setting the luge's velocity, waiting, and then faking a hit between its Body
 * and a named object.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RunTests : Play
{
	/// <summary>
	/// Reads the luge's x coordinate from its look line using the invariant culture, so the decimal
	/// point parses the same way everywhere.
	/// </summary>
	static float X(string look)
	{
		return float.Parse(Regex.Match(look, "object Luge at \\((\\S+),").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void BezierPathSamplesEachSegmentWithItsEndsAndJointsOnTheCurve()
	{
		BezierPath path = new BezierPath();
		List<Vector3> control = new List<Vector3> {
			new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 20), new Vector3(20, 0, 20),
			new Vector3(30, 0, 20), new Vector3(40, 5, 30), new Vector3(40, 10, 40) };
		// Seven control points make two cubic segments that share point 3.
		path.SetControlPoints(control);
		List<Vector3> points = path.GetDrawingPoints1();
		// Each segment is sampled in ten steps, giving 21 points: points 0 and 20 are the path's
		// ends and point 10 is the joint.
		Assert.Equal(21, points.Count);
		Assert.Equal(control[0], points[0]);
		Assert.Equal(control[3], points[10]);
		Assert.Equal(control[6], points[20]);
		// points[5] is the first segment at t = 0.5, which is (P0 + 3P1 + 3P2 + P3) / 8. That
		// gives x = (0 + 0 + 30 + 20) / 8 = 6.25 and z = (0 + 30 + 60 + 20) / 8 = 13.75.
		Assert.Equal(new Vector3(6.25f, 0, 13.75f), points[5]);
	}

	[Fact]
	public void TheArcadeTrackIsAMeshAlongItsPathAndGrowsNearItsEnd()
	{
		Start("wait 2\nclick icon_classic\nwait 0.3");
		TrackGenerator track = TrackGenerator.getInstance();
		Mesh mesh = GameObject.Find("TrackGenerator").GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(136, track.controlPoints.Count);
		// The mesh has 25 vertices per path point and 50 triangles between each pair of
		// neighbouring points, with three indices per triangle.
		Assert.Equal(25 * track.points.Length, mesh.vertexCount);
		Assert.Equal((track.points.Length - 1) * 50 * 3, mesh.triangles.Length);
		Assert.Contains("mesh " + mesh.vertexCount + " vertices", Run("look"));

		Vector3 end = track.controlPoints[track.controlPoints.Count - 1];
		// Putting the luge on the eighth control point from the end makes the track grow. The list
		// goes from 136 to 142 points, the old end moves to index 12 because earlier points were
		// dropped, and a new mesh replaces the old one.
		GameObject.Find("Luge").transform.position = track.controlPoints[track.controlPoints.Count - 8];
		Run("wait 0.1");
		Assert.Equal(142, track.controlPoints.Count);
		Assert.Equal(end, track.controlPoints[12]);
		Assert.NotSame(mesh, GameObject.Find("TrackGenerator").GetComponent<MeshFilter>().sharedMesh);
	}

	[Fact]
	public void AnArcadeRunEndsInACrashWithResultsAndANewRecord()
	{
		string start = Start("wait 2\nclick icon_classic\nwait 0.5\nlook");
		Assert.Contains("level Game", start);
		Assert.Contains("sound shot one-shot", start);
		// Speed 50 for 4 s is about 200 m, hence the 195 to 205 range. 50 m/s times 3.6 gives the
		// 180 km/h top speed.
		string crash = Run("velocity Luge 0 0 50\nwait 4\nhit Body TrackGenerator\nlook");
		Assert.Contains("sound crash one-shot", crash);
		Assert.Contains("Achievements Check", crash);
		string[] results = Items(Window(crash, 60));
		Assert.Equal("Crashed!", results[0]);
		int score = int.Parse(results[1].Substring("Score: ".Length));
		Assert.InRange(score, 195, 205);
		Assert.Equal("Distance: " + score + " m", results[2]);
		Assert.Equal("Top speed: 180 km/h", results[3]);
		Assert.Equal(score, PlayerPrefs.GetInt("highscore"));

		string brag = Run("click Brag");
		Assert.Contains("share \"I rode " + score + " points on the ice!\" ", brag);
		Assert.Contains(" : " + score + " m at up to 180 km/h", brag);
		string menu = Run("click Menu\nwait 0.3\nlook");
		Assert.Contains("sound DST-GlassView loop", menu);
		Assert.Equal(new[] { "<defaultProfile>", "Score", score.ToString() }, Items(Window(menu, 2)));
	}

	[Fact]
	public void FinishingATrackKeepsItsTimeAndOpensTheNext()
	{
		// The third start button is Track 1's.
		Start("wait 2\nclick icon_time_attack\nclick icon_start_timeattack 3\nwait 0.3\nvelocity Luge 0 0 40\nwait 2");
		string finish = Run("hit Body EndOfTrack\nlook");
		string[] results = Items(Window(finish, 60));
		Assert.Equal("Finished!", results[0]);
		float time = PlayerPrefs.GetFloat("Track1");
		// The range allows for the 0.3 s before the velocity is set, on top of the 2 s ride.
		Assert.InRange(time, 2f, 3f);
		Assert.Equal("Time: " + Tools.GetTrackTimeFormat(time), results[1]);
		Assert.Equal(new[] { "[Menu]", "[Brag]", "[Next track]" }, results[5..]);
		// The log gives the time in milliseconds, rounded from the stored seconds.
		Assert.Contains("Run End Track1 " + Mathf.RoundToInt(time * 1000), finish);
		Assert.Contains("share \"I rode Track 1 in " + Tools.GetTrackTimeFormat(time) + " on the ice!\"", Run("click Brag"));

		Assert.Contains("level Track2", Run("click Next track\nwait 0.3\nlook"));
		// Hitting the track ends the Track2 run so that Menu can be reached. Items 14 and 19 are
		// Track 1's time and Track 2's button.
		string[] tracks = Items(Window(Run("hit Body track\nclick Menu\nwait 0.3\nclick icon_time_attack\nlook"), 1));
		Assert.Equal(Tools.GetTrackTimeFormat(time), tracks[14]);
		Assert.Equal("[icon_start_timeattack]", tracks[19]);
	}

	[Fact]
	public void ACrashOnATrackKeepsNoTimeAndOpensNothing()
	{
		Start("wait 2\nclick icon_time_attack\nclick icon_start_timeattack 3\nwait 0.3\nvelocity Luge 0 0 40\nwait 1");
		string[] results = Items(Window(Run("hit Body track\nlook"), 60));
		Assert.Equal("Crashed!", results[0]);
		// A crash shows one line fewer and no next-track button, so Menu and Brag start at index
		// 4.
		Assert.Equal(new[] { "[Menu]", "[Brag]" }, results[4..]);
		Assert.False(PlayerPrefs.HasKey("Track1"));
		string[] tracks = Items(Window(Run("click Menu\nwait 0.3\nclick icon_time_attack\nlook"), 1));
		Assert.Equal("-:-:-", tracks[14]);
		Assert.Equal("[icon_locked]", tracks[19]);
	}

	[Fact]
	public void ASecondContactDoesNotEndTheRunAgain()
	{
		Start("wait 2\nclick icon_time_attack\nclick icon_start_timeattack 3\nwait 0.3\nvelocity Luge 0 0 40\nwait 1");
		// The terrain hit straight after the finish logs no second run end and leaves the Finished
		// result in place.
		string both = Run("hit Body EndOfTrack\nhit Body Terrain\nlook");
		Assert.Equal(1, Count(both, "Run End"));
		Assert.Equal("Finished!", Items(Window(both, 60))[0]);
	}

	[Fact]
	public void TiltOrTouchSteersTheRider()
	{
		Start("wait 2\nclick icon_classic\nwait 0.3\nvelocity Luge 0 0 30\ntilt 0.5\nwait 1");
		// Tilting by 0.5 for 1 s moves the luge toward positive x.
		Assert.True(X(Run("look")) > 0.1f);

		// With touch steering switched on, ten touches at x 100 move the luge to lower x by more
		// than 0.1.
		Start("wait 2\nclick icon_options\nclick icon_touch\nclick X\nclick icon_classic\nwait 0.3\nvelocity Luge 0 0 30\ntilt 0.5");
		float before = X(Run("look"));
		for (int i = 0; i < 10; i++)
			Run("touch 100 300");
		Assert.True(X(Run("look")) < before - 0.1f);
	}
}
