/*
 * Drives the game headlessly for the xUnit tests, restarting it through SceneBuilder and feeding
 * it taps, keys and elapsed time through Host's Commands and Engine. Each test gets its own
 * preferences file, and every later Start in the same test reuses it. The static helpers find live
 * objects by name on every call, so they always reach whatever the latest Start built. Play steps
 * the engine one frame at a time and asks a Player on each game frame whether to press Space. The
 * Player rebuilds its picture of the level from the scene each time and simulates one second
 * ahead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// Starts the game as the start program does and plays it as a player would: taps, keys and time.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A new Guid per test instance keeps tests from sharing saved progress. Dispose deletes the
	/// file.
	/// </summary>
	protected readonly string _prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	/// <summary>
	/// The random seed and the 1280 width are set before the first Start so that start-up sees
	/// them. A test that wants another width sets it and calls Start again.
	/// </summary>
	protected GameTest()
	{
		UnityEngine.Random.InitState(7);
		UnityEngine.Screen.width = 1280;
		Start();
	}

	// A fresh start of the program with the same preferences file.
	protected void Start()
	{
		SceneBuilder.Start(_prefs);
	}

	public void Dispose()
	{
		// The file is deleted before the assertion runs, so a failing test still leaves no file
		// behind.
		File.Delete(_prefs);
		// Fails the test if the engine recorded an exception at any point during it.
		Assert.Null(Engine.lastException);
	}

	/// <summary>
	/// Looked up again on each use, so after a restart these never hold objects from the previous
	/// start. If the object is absent, GameObject.Find returns null and the access throws.
	/// </summary>
	protected static AppController App { get { return GameObject.Find("1.AppController").GetComponent<AppController>(); } }
	protected static AppController.eScenes Current { get { return App._eActualScene; } }
	protected static DotController Dot { get { return GameObject.Find("MainCharacter").GetComponent<DotController>(); } }

	/// <summary>
	/// Unity's GameObject.Find only finds active objects, so this throws on a missing or hidden
	/// path.
	/// </summary>
	protected static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
	protected static string Text(string path) { return Find<EasyFontTextMesh>(path).Text; }

	protected static void Tap(string path)
	{
		// Asserts that the command found the button, then lets 1.5 s of game time pass so the
		// scene change it triggers has run.
		Assert.True(Commands.Tap(path), "no button " + path);
		Engine.Run(1.5f);
	}

	protected static void Wait(float seconds) { Engine.Run(seconds); }

	protected static void Key(KeyCode key)
	{
		Commands.Key(key);
		Engine.Run(1.5f);
	}

	protected static GameObject Child(string parent, string name)
	{
		// GetComponentsInChildren includes inactive-free descendants and the parent itself,
		// searched in hierarchy order. The first exact name match wins, and null means no match.
		foreach (Transform t in GameObject.Find(parent).GetComponentsInChildren<Transform>())
			if (t.name == name)
				return t.gameObject;
		return null;
	}

	// From the menu to level 1 of a mode (1 challenge, 2 swap, 3 reverse), in play.
	protected static void OpenLevel(string modeButton, string level = "1.Stage/1.Level")
	{
		Tap("5.BtnGameModes");
		Tap(modeButton);
		Tap(level);
	}

	// Plays until the game over screen, tapping when a look-ahead finds the move safe.
	protected static void PlayToEnd()
	{
		// Gives up after Play's 90 s limit. The assertion after the extra 1.5 s wait then reports
		// that the game never ended.
		Play(() => Current == AppController.eScenes._eSceneGameOver);
		Wait(1.5f);
		Assert.Equal(AppController.eScenes._eSceneGameOver, Current);
	}

	protected static void Play(Func<bool> done, float limit = 90f)
	{
		// A new Player per call starts with no remembered angles, so on its first frame every part
		// is treated as not turning.
		Player player = new Player();
		// Checks the done condition and the time limit before every frame. Space is pressed only
		// while the game scene is showing, so the game-over and pause screens get no input.
		for (float start = Time.time; !done() && Time.time - start < limit; Engine.Step())
			if (Current == AppController.eScenes._eSceneGame && player.WantsTap())
				Engine.PressKey(KeyCode.Space);
	}

	// Stops tapping until the dot has fallen off the bottom.
	protected static void FallToEnd()
	{
		// No input is sent during these 6 s, so the dot falls freely.
		Wait(6f);
		Assert.Equal(AppController.eScenes._eSceneGameOver, Current);
	}
}

// A player that looks one second ahead: it models the dot's fall, the scrolling and the turning
// obstacle parts, and taps (or, in reverse mode, lets the dot fall) when a safe way on remains.
public class Player
{
	/// <summary>
	/// One step is one frame at 60 per second. The 60-frame horizon is therefore one second ahead.
	/// _margin is the half-width of the square used for contact.
	/// </summary>
	private const float _dt = 1f / 60f, _jump = 6.75f, _margin = 0.8f;
	private const int _horizon = 60;
	/// <summary>
	/// Each part's angle from the previous call. The difference is used as that part's turn per
	/// frame, which assumes WantsTap is called once per frame.
	/// </summary>
	private readonly Dictionary<Transform, float> _lastAngle = new Dictionary<Transform, float>();

	/// <summary>
	/// `centre` is the parent's position and angle and radius place the part around it. `turn` is
	/// radians per frame. `wrong` marks a colour other than the dot's.
	/// </summary>
	private struct Part { public Vector3 centre; public float radius, angle, turn; public bool wrong; }

	/// <summary>
	/// _scrollDir's magnitude is the length of one scroll chunk and its sign is the scroll
	/// direction. _chunkStart is the container height when the current chunk began.
	/// </summary>
	private float _dotY, _dotV, _zoneMin, _zoneMax, _scrollLeft, _scrollDir, _chunkStart;
	private bool _falling, _scrolling, _reverse;
	private List<Part> _parts;

	public bool WantsTap()
	{
		Rigidbody body = GameObject.Find("MainCharacter").GetComponent<Rigidbody>();
		_dotY = body.transform.position.y;
		_dotV = body.velocity.y;
		// Gravity is off until the first tap. In the simulation a dot without gravity stays where
		// it is.
		_falling = body.useGravity;
		// Must be set before readScroll, which uses it to pick the scroll direction.
		_reverse = ChangeMode.instance._emode == ChangeMode.mode.reverse;
		readScroll();
		readParts(body.GetComponent<DotController>()._components._goSprite.GetComponent<tk2dSprite>().color);

		// Each value is the number of frames survived, and _horizon + 1 means the whole second was
		// survived.
		int tapNow = survives(true), waitNow = survives(false);
		// Tapping is preferred except in reverse mode once the dot is already falling, where
		// letting it drop is preferred. The other choice is taken only if the preferred one fails
		// and it survives. If both fail, the longer survival wins and a tie means no tap. For
		// example, tapNow 20 and waitNow 35 gives no tap.
		bool preferTap = !_reverse || !_falling;
		if ((preferTap ? tapNow : waitNow) > _horizon)
			return preferTap;
		if ((preferTap ? waitNow : tapNow) > _horizon)
			return !preferTap;
		return tapNow > waitNow;
	}

	private void readScroll()
	{
		// Only one of the two cameras exists, depending on screen width.
		CameraController camera = (GameObject.Find("MainCamera") ?? GameObject.Find("MainCameraSecond")).GetComponent<CameraController>();
		BoxCollider zone = camera.GetComponent<BoxCollider>();
		// The camera's box collider is treated as the zone that starts scrolling when the dot
		// enters it. Its world bounds are widened by 0.25 at each end.
		float centre = camera.transform.position.y + zone.center.y;
		_zoneMin = centre - zone.size.y / 2f - 0.25f;
		_zoneMax = centre + zone.size.y / 2f + 0.25f;
		_scrollDir = _reverse ? 1f : -3.1f;
		float at = GameObject.Find("GameContainer").transform.position.y;
		// Records where the container stood on the frame the camera started moving, so the
		// distance travelled within this chunk can be measured.
		if (camera._bUpdatePosition && !_scrolling)
			_chunkStart = at;
		_scrolling = camera._bUpdatePosition;
		// Remaining chunk distance. For example, in normal mode after the container has moved 1.0
		// it is 3.1 − 1.0 = 2.1.
		_scrollLeft = _scrolling ? Math.Abs(_scrollDir) - Math.Abs(at - _chunkStart) : 0f;
	}

	private void readParts(Color dotColour)
	{
		_parts = new List<Part>();
		foreach (Element e in GameObject.Find("GameContainer").GetComponentsInChildren<Element>())
		{
			Vector3 p = e.transform.position, c = e.transform.parent.position;
			// Parts more than 20 units above or below the dot are left out of the simulation.
			if (Math.Abs(p.y - _dotY) > 20f)
				continue;
			// The part's angle around its parent, measured in the x–y plane.
			float angle = (float)Math.Atan2(p.y - c.y, p.x - c.x);
			float last;
			// wrap keeps a crossing of ±π from reading as almost a full turn.
			float turn = _lastAngle.TryGetValue(e.transform, out last) ? wrap(angle - last) : 0f;
			_lastAngle[e.transform] = angle;
			_parts.Add(new Part
			{
				centre = c, angle = angle, turn = turn, radius = (float)Math.Sqrt((p.x - c.x) * (p.x - c.x) + (p.y - c.y) * (p.y - c.y)),
				wrong = e.GetComponent<tk2dSprite>().color != dotColour,
			});
		}
	}

	/// <summary>
	/// Brings an angle into −π..π. For example, 3.1 − (−3.1) = 6.2 becomes 6.2 − 2π ≈ −0.083.
	/// </summary>
	private static float wrap(float a)
	{
		while (a > Math.PI) a -= (float)(2 * Math.PI);
		while (a < -Math.PI) a += (float)(2 * Math.PI);
		return a;
	}

	// Frames survived by the best plan that starts with this choice and taps at most once more.
	private int survives(bool tapNow)
	{
		// First the plan with no later tap. Then a second tap on each even frame from 2 to 58 is
		// tried, stopping as soon as one plan survives the whole horizon. That is at most 30
		// simulations.
		int best = simulate(tapNow, -1);
		for (int k = 2; k < _horizon && best < _horizon; k += 2)
			best = Math.Max(best, simulate(tapNow, k));
		return best;
	}

	private int simulate(bool tapNow, int tapLater)
	{
		float y = _dotY, v = _dotV, shift = 0f, left = _scrollLeft;
		// A dot already in the zone does not restart scrolling. Scrolling starts only when the dot
		// is in the zone and simulated scrolling has stopped.
		bool gravity = _falling || tapNow, scrolling = _scrolling, inZone = y > _zoneMin && y < _zoneMax;
		if (tapNow)
			v = _jump;
		// Per-frame scroll, about 0.081 units. A full 3.1 chunk therefore takes about 39 frames.
		float speed = 4.861765f * _dt * Math.Sign(_scrollDir);
		for (int k = 1; k <= _horizon; k++)
		{
			if (gravity)
			{
				// Velocity is updated before position, using standard gravity.
				v -= 9.81f * _dt;
				y += v * _dt;
			}
			bool nowInZone = y > _zoneMin && y < _zoneMax;
			if (!scrolling && (nowInZone || inZone))
			{
				scrolling = true;
				left = Math.Abs(_scrollDir);
			}
			inZone = nowInZone;
			// Contact is tested before this frame's scroll is applied. Outside reverse mode, both
			// dropping below −9 and rising above the zone count as failure. In reverse mode only
			// rising above 9 counts.
			if (hits(y, shift, k) || (_reverse ? y > 9f : y < -9f || y > _zoneMax))
				return k;
			if (scrolling)
			{
				// The last step is cut short so the shift never exceeds what is left of the chunk.
				float step = Math.Min(Math.Abs(speed), left);
				shift += step * Math.Sign(speed);
				left -= step;
				scrolling = left > 0f;
			}
			// A later tap takes effect from the next frame, and it also switches gravity on if the
			// dot was still hanging.
			if (k == tapLater)
			{
				v = _jump;
				gravity = true;
			}
		}
		// Returned only when no frame failed, so it is larger than any failing count.
		return _horizon + 1;
	}

	private bool hits(float y, float shift, int k)
	{
		foreach (Part p in _parts)
		{
			if (!p.wrong)
				continue;
			// Assumes each part keeps turning at the rate it had between the last two calls.
			float a = p.angle + p.turn * k;
			// Scrolling moves the parts vertically. The dot is taken to sit at x = 0, so only a
			// part near the centre line can touch it.
			float ex = p.centre.x + p.radius * (float)Math.Cos(a), ey = p.centre.y + shift + p.radius * (float)Math.Sin(a);
			if (Math.Abs(ex) < _margin && Math.Abs(ey - y) < _margin)
				return true;
		}
		return false;
	}
}
