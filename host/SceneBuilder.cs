/*
 * Creates the game's entire scene in code. Start clears engine and game state, then Build creates
 * the cameras, screens, play area and obstacle prefabs. Build assigns every serialized reference
 * the game scripts read, then Start activates the tree and steps one frame. Small helpers make
 * named children, colliders, labels and buttons, and each screen builder fills the _components of
 * its Scene subclass. The play area ties Game, the dot, both cameras, the colour-swap mode and the
 * arcade spawner together. Its obstacle prefabs are stored and read back through reflection over
 * GameComponents fields named after eElementEditor.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds, from the game's own classes, the objects its scene would hold, with the names the
	/// scripts look up and the inspector references wired. Everything is made under an inactive root
	/// that is then activated, so the objects wake in hierarchy order (ChangeMode before
	/// AppController). Art and sound are blank placeholders.
	/// </summary>
	public static class SceneBuilder
	{
		/// <summary>
		/// Four colours in eColor order: red, yellow, blue, green. makeObstacle colours ring
		/// element i with entry i; Game and the dot get clones, so changes to their arrays leave
		/// this one alone.
		/// </summary>
		public static readonly Color[] _cPalette =
		{
			new Color(0.96f, 0.22f, 0.33f), new Color(0.98f, 0.86f, 0.1f), new Color(0.2f, 0.6f, 1f), new Color(0.3f, 0.85f, 0.35f),
		};

		/// <summary>
		/// Set in Build before any screen is made, because every button made by button&lt;T&gt;
		/// targets this object.
		/// </summary>
		private static GameObject _goController;
		/// <summary>
		/// Handed to every mode label and to the spawner wiring; a later Build replaces it.
		/// </summary>
		private static AppController _appController;

		// A fresh start: engine state, the game's statics, the scene, and its first frame.
		public static void Start(string prefsFile)
		{
			// Engine state is reset and the game's statics are cleared first, so values from an
			// earlier run do not reach the new scene.
			Engine.Reset(prefsFile);
			ChangeMode.instance = null;
			AppController.cannotPause = false;
			// Activating the root wakes every object in hierarchy order; the step then runs the
			// first frame.
			Build().SetActive(true);
			Engine.Step();
		}

		public static GameObject Build()
		{
			GameObject root = new GameObject("Scene");
			root.SetActive(false);
			// For example, --width 1536 or more picks MainCameraSecond for the mode controller and
			// the lose effect; both cameras are built either way.
			bool second = Screen.width >= 1536;

			// Made first so it comes first in the hierarchy; its ChangeMode component is only
			// added further down, but wake order follows the hierarchy, not the order of
			// AddComponent.
			GameObject changeMode = make("ChangeMode", root);
			GameObject swapMode = make("ColorSwapMode", root);
			GameObject camera = makeCamera("MainCamera", root), cameraSecond = makeCamera("MainCameraSecond", root);
			GameObject usedCamera = second ? cameraSecond : camera;
			// Must come before any screen or mode label is made, since those helpers read
			// _goController and _appController.
			_goController = make("1.AppController", root);
			_appController = _goController.AddComponent<AppController>();
			_goController.AddComponent<AudioSource>();
			GameObject config = make("3.ConfigManager", root);
			config.AddComponent<ConfigManager>();
			config.AddComponent<AppConfig>();
			config.AddComponent<GameConfig>();
			config.AddComponent<LevelConfig>();
			config.AddComponent<TextConfig>();
			GameObject ui = make("UIManager", root);
			ui.AddComponent<tk2dUIManager>();

			// A plain object filled here and only handed to the AppController once every screen
			// exists.
			Scenes scenes = new Scenes();
			scenes._goCamera = camera;
			scenes._goCameraSecond = cameraSecond;
			scenes._goManager = config;
			scenes._goManagerUi = ui;
			scenes._goWinMessage = makeMessage("WinMessage", root);
			scenes._goWinMessageSecond = makeMessage("WinMessageSecond", root);
			// The lose effect gets the camera that the screen width selected.
			scenes._goLoseEffect = makeLoseEffect(root, usedCamera);
			scenes._auxMenu = new AudioClip("menu", 60f);
			scenes._auxGame = new AudioClip("game", 60f);
			scenes._goSceneMenu = makeMenu(root);
			scenes._goSceneGameModes = makeGameModes(root);
			scenes._goSceneSelectLevel = makeLevels(root);
			scenes._goSceneShop = makeShop(root);
			scenes._goSceneInstructions = makeInstructions(root);
			GameObject container;
			// The play area's scrolling container comes back through the out parameter; both
			// camera controllers need it below.
			scenes._goSceneGame = makeGame(root, camera, cameraSecond, swapMode, out container);
			scenes._goSceneGamePause = makePause(root);
			scenes._goSceneGameOver = makeGameOver(root);

			_appController._gameScenes = scenes;

			ChangeMode mode = changeMode.AddComponent<ChangeMode>();
			mode._controller = usedCamera.GetComponent<CameraController>();
			// findIn is used rather than GameObject.Find because the root is still inactive, and
			// Find does not see inactive objects.
			mode.end_game_border = findIn(root, "2.Bottom");
			// Both controllers get the same dot and container, so either camera works whichever
			// one the width picks.
			foreach (CameraController controller in new[] { camera.GetComponent<CameraController>(), cameraSecond.GetComponent<CameraController>() })
			{
				controller._components._goCharacter = findIn(root, "MainCharacter");
				controller._components._goScrollArea = container;
			}

			GameObject exporters = make("Exporters", root);
			exporters.AddComponent<ExportLevels>();
			exporters.AddComponent<JavaExporter>()._sPathLevels = "Levels/Challenge/01/levelc";
			return root;
		}

		// ---- placeholders ----

		private static GameObject make(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
		{
			GameObject go = new GameObject(name);
			// worldPositionStays is false, so x, y and z become offsets from the parent.
			go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		private static GameObject findIn(GameObject root, string name)
		{
			// Passing true includes inactive objects and the root itself; the first object with
			// the name wins, and null means none matched.
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
				if (t.name == name)
					return t.gameObject;
			return null;
		}

		private static AnimationClip clip(string name) { return new AnimationClip(name, 0.2f); }

		private static BoxCollider box(GameObject go, float width, float height, float depth = 1f)
		{
			BoxCollider b = go.AddComponent<BoxCollider>();
			b.size = new Vector3(width, height, depth);
			return b;
		}

		private static EasyFontTextMesh label(string name, GameObject parent)
		{
			return make(name, parent).AddComponent<EasyFontTextMesh>();
		}

		private static GameModesTextScript modeLabel(string name, GameObject parent, int textId)
		{
			// The text script sits on the label's own object, so its Refresh finds the
			// EasyFontTextMesh with GetComponent.
			GameModesTextScript text = label(name, parent).gameObject.AddComponent<GameModesTextScript>();
			text._appController = _appController;
			text._iTextID = textId;
			return text;
		}

		// Element clips that every screen part plays.
		private static T element<T>(GameObject go) where T : AudioVideoComponent
		{
			T c = go.AddComponent<T>();
			c._animations._acShow = clip("show");
			c._animations._acHide = clip("hide");
			c._animations._acPressed = clip("pressed");
			c._animations._acReleased = clip("released");
			c._sounds._acPressed = new AudioClip("pressed", 0.1f);
			c._sounds._acReleased = new AudioClip("released", 0.1f);
			return c;
		}

		// A tk2dUIItem button that sends its AppController message when clicked.
		private static GameObject button<T>(string name, GameObject parent, string message) where T : Button
		{
			GameObject go = make(name, parent);
			// This Sprite is the button's first child; navigation and makeLevels read it back with
			// GetChild(0), so nothing may be added before it.
			make("Sprite", go).AddComponent<tk2dSprite>();
			element<T>(go);
			tk2dUIItem item = go.AddComponent<tk2dUIItem>();
			// Pressed, released and clicked messages all go to the AppController object; the
			// clicked message tells which button it was.
			item.target = _goController;
			item.pressedMessage = "buttonPressed";
			item.releasedMessage = "buttonReleased";
			item.clickedMessage = message;
			return go;
		}

		private static GameObject navigation(string name, GameObject parent, string message)
		{
			GameObject go = button<ButtonNavigation>(name, parent, message);
			// Child 0 is the Sprite that button<T> made first.
			go.GetComponent<ButtonNavigation>()._goSprBtn = go.transform.GetChild(0).gameObject;
			return go;
		}

		private static GameObject makeCamera(string name, GameObject parent)
		{
			// Placed at z = -10, with its trigger box pushed 10 units forward, so the box lies at
			// the play area's depth.
			GameObject go = make(name, parent, 0f, 0f, -10f);
			go.AddComponent<Camera>();
			go.AddComponent<tk2dCamera>();
			go.AddComponent<ShakeCamera>();
			CameraController controller = go.AddComponent<CameraController>();
			// While the dot is in this zone the game container scrolls.
			controller._colliderCenterDefault = new Vector3(0f, 5.5f, 10f);
			// The reverse centre mirrors the default one across y.
			controller._colliderCenterReverse = new Vector3(0f, -5.5f, 10f);
			// A 30 by 5 by 40 trigger box starts at the default centre.
			box(go, 30f, 5f, 40f).center = controller._colliderCenterDefault;
			return go;
		}

		private static GameObject makeMessage(string name, GameObject parent)
		{
			GameObject go = make(name, parent);
			go.AddComponent<Animation>();
			MessageController message = go.AddComponent<MessageController>();
			// The label is made before the Subject, so it is the first text mesh under the window,
			// which Commands.Show reads.
			message._components._goFntMessage = label("Text", go).gameObject;
			message._components._goSprSubject = make("Subject", go);
			message._components._goSprSubject.AddComponent<tk2dSprite>();
			message._components._animShow = clip("messageShow");
			message._components._animHide = clip("messageHide");
			return go;
		}

		private static GameObject makeLoseEffect(GameObject parent, GameObject camera)
		{
			GameObject go = make("LoseEffect", parent);
			go.AddComponent<AudioSource>();
			LoseEffect effect = go.AddComponent<LoseEffect>();
			effect._components._goMainCamera = camera;
			effect._components._goSprSquare = make("Square", go);
			effect._components._goSprSquare.AddComponent<tk2dSprite>();
			effect._components._auxLevelFail = new AudioClip("fail", 0.5f);
			effect._components._auxLevelWin = new AudioClip("win", 0.5f);
			return go;
		}

		// ---- screens ----

		private static GameObject screen<T>(string name, GameObject parent, out T scene) where T : Scene
		{
			GameObject go = make(name, parent);
			scene = go.AddComponent<T>();
			return go;
		}

		private static GameObject panel<T>(string name, GameObject parent) where T : AudioVideoComponent
		{
			GameObject go = make(name, parent);
			// The Animation component is added before the element clips are assigned to it.
			go.AddComponent<Animation>();
			element<T>(go);
			return go;
		}

		private static GameObject makeMenu(GameObject root)
		{
			SceneMenu scene;
			GameObject go = screen("SceneMenu", root, out scene);
			scene._components._goLogo = panel<UniveralComponents>("Logo", go);
			scene._components._goBtnPlay = navigation("1.BtnPlay", go, "buttonPlayArcade");
			scene._components._goBtnSounds = navigation("2.BtnSounds", go, "buttonMusic");
			scene._components._goBtnInstruction = navigation("3.BtnInstructions", go, "buttonShowInstructions");
			scene._components._goBtnShop = navigation("4.BtnShop", go, "buttonShowCharacters");
			scene._components._goGameModes = navigation("5.BtnGameModes", go, "buttonShowGameModes");
			// The label sits under the game modes button, so it shows and hides with that button.
			modeLabel("Label", scene._components._goGameModes, TextConfig._TEXT_GAMEMODES);
			return go;
		}

		private static GameObject makeGameModes(GameObject root)
		{
			SceneGameMode scene;
			GameObject go = screen("SceneGameModes", root, out scene);
			modeLabel("Title", go, TextConfig._TEXT_GAMEMODES);
			scene._components._goBtnBack = navigation("BtnBack", go, "buttonBack");
			scene._components._goTopPanel = panel<TopPanel>("TopPanel", go);
			GameObject scroll = panel<ScrollContent>("ScrollContent", go);
			scene._components._goScrollContent = scroll;
			// On this screen the character-button slot holds the three mode buttons, in challenge,
			// swap, reverse order.
			scene._components._goBtnCharacters = new[]
			{
				navigation("1.BtnChallenge", scroll, "buttonModeChallenge"),
				navigation("2.BtnSwap", scroll, "buttonModeSwap"),
				navigation("3.BtnReverse", scroll, "buttonModeReverse"),
			};
			modeLabel("Label", scene._components._goBtnCharacters[0], TextConfig._TEXT_CHALLENGES);
			modeLabel("Label", scene._components._goBtnCharacters[1], TextConfig._TEXT_COLORSWAP);
			modeLabel("Label", scene._components._goBtnCharacters[2], TextConfig._TEXT_REVERSE);
			modeLabel("TotalLabel", scroll, TextConfig._TEXT_TOTAL);
			// The four count labels are only referenced by RefreshLevels; they have no other
			// wiring.
			RefreshLevels refresh = scroll.AddComponent<RefreshLevels>();
			refresh.goTextChallenge = label("CountChallenge", scroll).gameObject;
			refresh.goTextSwap = label("CountSwap", scroll).gameObject;
			refresh.goTextReverse = label("CountReverse", scroll).gameObject;
			refresh.totalLevels = label("CountTotal", scroll).gameObject;
			return go;
		}

		private static GameObject makeLevels(GameObject root)
		{
			SceneLevel scene;
			GameObject go = screen("SceneLevels", root, out scene);
			scene._components._goBtnBack = navigation("BtnBack", go, "buttonBack");
			scene._components._goTopPanel = panel<TopPanel>("TopPanel", go);

			GameObject line = make("Line", go);
			line.AddComponent<LineRenderer>();
			SceneLevelsPackLineEff effect = line.AddComponent<SceneLevelsPackLineEff>();
			effect._goLine = make("Mesh", line);
			effect._goLine.AddComponent<MeshRenderer>();
			Transform[] points = new Transform[9];
			for (int i = 0; i < points.Length; i++)
				points[i] = make("P" + (i + 1), line, (i % 2) * 4f - 2f, 8f - i * 2f).transform;
			effect._points = new LinePoints
			{
				_tPoint1 = points[0], _tPoint2 = points[1], _tPoint3 = points[2], _tPoint4 = points[3], _tPoint5 = points[4],
				_tPoint6 = points[5], _tPoint7 = points[6], _tPoint8 = points[7], _tPoint9 = points[8],
			};
			scene._components._goLineEffect = line;

			// Five stages of 20 buttons each, named "1.Level" to "20.Level" under "1.Stage" to
			// "5.Stage", make 100 level buttons.
			for (int stage = 1; stage <= 5; stage++)
			{
				GameObject goStage = make(stage + ".Stage", go);
				for (int level = 1; level <= 20; level++)
				{
					GameObject btn = button<ButtonLevel>(level + ".Level", goStage, "buttonSelectLevel");
					ButtonLevelComponents parts = btn.GetComponent<ButtonLevel>()._components;
					// The background is the Sprite made first by button<T>.
					parts._goButtonBg = btn.transform.GetChild(0).gameObject;
					parts._goButtonLabel = label("Label", btn).gameObject;
					parts._goButtonLock = make("Lock", btn);
					parts._goButtonUnlock = make("Unlock", btn);
					parts._goButtonCheck = make("Check", btn);
					// The check mark starts scaled to zero, so it is not seen.
					parts._goButtonCheck.transform.localScale = Vector3.zero;
				}
			}
			return go;
		}

		private static GameObject makeShop(GameObject root)
		{
			SceneShop scene;
			GameObject go = screen("SceneShop", root, out scene);
			SceneShopComponents parts = scene._components;
			parts._goBtnBack = navigation("BtnBack", go, "buttonBack");
			parts._goTopPanel = panel<TopPanel>("TopPanel", go);
			parts._goScrollContent = panel<ScrollContent>("ScrollContent", go);
			parts._bottomPanel = make("BottomPanel", go);
			parts._bottomPanel.AddComponent<Animator>();
			parts._goFntPageTitle = label("Title", go).gameObject;
			parts._goFntEarnedStars = label("EarnedStars", go).gameObject;
			parts._goBtnCharacters = new GameObject[6];
			for (int i = 0; i < parts._goBtnCharacters.Length; i++)
			{
				GameObject btn = button<ButtonCharacter>((i + 1) + ".Character", parts._goScrollContent, "buttonSelectCharacter");
				// The sliced sprite goes under the button's first child, the Sprite.
				make("Sliced", btn.transform.GetChild(0).gameObject).AddComponent<tk2dSlicedSprite>();
				ButtonCharComponents c = btn.GetComponent<ButtonCharacter>()._components;
				c._goBtnLock = make("Lock", btn);
				c._goBtnUnlock = make("Unlock", btn);
				make("Sprite", c._goBtnUnlock).AddComponent<tk2dSprite>();
				c._goFntCost = label("Cost", btn).gameObject;
				c._goPsUnlocked = make("PsUnlocked", btn);
				c._goPsUnlocked.AddComponent<ParticleSystem>();
				c._goPsSelected = make("PsSelected", btn);
				c._goPsSelected.AddComponent<ParticleSystem>();
				c._cSelected = Color.white;
				c._cFree = new Color(0.5f, 0.5f, 0.5f);
				c._cFontYellow = Color.yellow;
				c._cUnlockedGreen = Color.green;
				c._cUnlockedBlue = Color.blue;
				parts._goBtnCharacters[i] = btn;
			}
			return go;
		}

		private static GameObject makeInstructions(GameObject root)
		{
			SceneInstruction scene;
			GameObject go = screen("SceneInstructions", root, out scene);
			scene._components._goBtnBack = navigation("BtnBack", go, "buttonBack");
			scene._components._goFntTitle = label("Title", go).gameObject;
			scene._components._goFntRules = label("Rules", go).gameObject;
			scene._components._goFntControls = label("Controls", go).gameObject;
			return go;
		}

		private static GameObject makePause(GameObject root)
		{
			SceneGamePause scene;
			GameObject go = screen("SceneGamePause", root, out scene);
			scene._components._goFntTitle = label("Title", go).gameObject;
			// Resume sends the same message as a back button.
			scene._components._goBtnResume = navigation("BtnResume", go, "buttonBack");
			scene._components._goBtnRestart = navigation("BtnRestart", go, "Restart");
			scene._components._goBtnLevels = navigation("BtnLevels", go, "buttonShowLevels");
			return go;
		}

		private static GameObject makeGameOver(GameObject root)
		{
			SceneGameOver scene;
			GameObject go = screen("SceneGameOver", root, out scene);
			scene._components._goFntTitle = label("Title", go).gameObject;
			scene._components._goFntScore = label("Score", go).gameObject;
			scene._components._goFntBestScore = label("BestScore", go).gameObject;
			scene._components._goFntNewRecord = label("NewRecord", go).gameObject;
			scene._components._goBtnRestart = navigation("BtnRestart", go, "Restart");
			scene._components._goBtnBack = navigation("BtnBack", go, "buttonBack");
			return go;
		}

		// ---- play area ----

		private static GameObject makeGame(GameObject root, GameObject camera, GameObject cameraSecond, GameObject swapObject,
			out GameObject container)
		{
			SceneGame scene;
			GameObject go = screen("4.SceneGame", root, out scene);
			scene._components._goBtnPause = navigation("BtnPause", go, "buttonShowPause");
			scene._components._goFntScore = label("Score", go).gameObject;

			GameObject startEffect = make("StartEffect", go);
			StartEffect effect = startEffect.AddComponent<StartEffect>();
			effect._components._goSprBackground = make("Background", startEffect);
			effect._components._goSprBackground.AddComponent<tk2dSprite>();
			effect._components._goSprBackground.AddComponent<MeshRenderer>();
			effect._components._cDefaultColor = Color.black;
			scene._components._goStartEffect = startEffect;

			container = make("GameContainer", go);
			// The starting line lives inside the container, so it scrolls away with it; it sits
			// one unit below the centre.
			GameObject line = make("startingLine", container, 0f, -1f);
			line.AddComponent<MeshRenderer>();
			box(line, 20f, 0.5f, 10f);
			line.AddComponent<StartingLine>();
			GameObject top = make("TopScoreLine", container);
			top.AddComponent<TopScoreLine>();

			// The bottom sits outside the container, so it does not scroll; ChangeMode finds it by
			// this exact name.
			GameObject bottom = make("2.Bottom", go, 0f, -10f);
			box(bottom, 40f, 1f, 40f);
			bottom.AddComponent<BottomController>();

			GameObject dot = makeDot(go, camera, cameraSecond);

			GameObject sides = make("Sides", go);
			// The side pieces sit at x = -7 and x = 7, and Game and ColorSwapMode share this one
			// array.
			GameObject[] goSides = { make("SideLeft", sides, -7f), make("SideRight", sides, 7f) };
			foreach (GameObject side in goSides)
			{
				side.AddComponent<Animator>();
				side.AddComponent<SwapModeBlinking>()._renderer = side.AddComponent<SpriteRenderer>();
			}

			GameObject goGame = make("Game", go);
			goGame.AddComponent<AudioSource>();
			Game game = goGame.AddComponent<Game>();
			scene._components._goGame = goGame;
			game.sides = goSides;
			// The prefabs are made before anything reads them; the obstacle array below reads back
			// the fields set here.
			game._components = makePrefabs(root);
			game._components._goPlayer = dot;
			game._components._goCamera = camera;
			game._components._goCameraSecond = cameraSecond;
			game._components._goGameContainer = container;
			game._components._colors = (Color[])_cPalette.Clone();
			game._components._goPsGetStar = make("PsGetStar", go);
			game._components._goPsGetStar.AddComponent<ParticleSystem>();
			game._components._goPsGetColor = make("PsGetColor", go);
			game._components._goPsGetColor.AddComponent<ParticleSystem>();
			game._components._auxCollectStar = new AudioClip("star", 0.3f);
			game._components._auxCollectSwitcher = new AudioClip("switch", 0.3f);

			ColorSwapMode swap = swapObject.AddComponent<ColorSwapMode>();
			swap._player = dot.GetComponent<DotController>();
			swap._game = game;
			swap.sides = goSides;
			game._swapmode = swap;

			GameObject pool = make("Pool", go);
			// On an object of its own: the Restart message to 1.AppController must not reach it.
			ArcadeModeSpawner spawner = make("ArcadeModeSpawner", root).AddComponent<ArcadeModeSpawner>();
			spawner.gameContainer = container;
			spawner.topScoreLine = top;
			spawner.player = dot;
			spawner.Pool = pool;
			spawner._game = game;
			// Indexed by eElementEditor value, so a kind number read from a level file selects the
			// matching prefab.
			spawner.Obstacles = new GameObject[24];
			for (int kind = 0; kind < 24; kind++)
				spawner.Obstacles[kind] = (GameObject)obstacleField(kind).GetValue(game._components);
			// More switchers than can be in play at once.
			spawner.Switchers = new GameObject[6];
			for (int i = 0; i < spawner.Switchers.Length; i++)
				spawner.Switchers[i] = game._components._goColorSwitcher;
			// The Game and the AppController get the same spawner.
			game.arcadeSpawner = _appController._spawner = spawner;

			// The unloader sits at y = -14, below the bottom at -10, and a 40-unit-wide box
			// catches what scrolls past.
			GameObject unloader = make("ObjectUnloader", go, 0f, -14f);
			box(unloader, 40f, 2f, 40f);
			unloader.AddComponent<Rigidbody>().isKinematic = true;
			game.objectUnloader = unloader.AddComponent<ObjectUnloader>();
			game.objectUnloader._spawner = spawner;
			return go;
		}

		private static GameObject makeDot(GameObject parent, GameObject camera, GameObject cameraSecond)
		{
			GameObject dot = make("MainCharacter", parent);
			dot.AddComponent<Rigidbody>();
			// A 0.5 by 0.5 box, with depth 1 from box's default.
			box(dot, 0.5f, 0.5f);
			dot.AddComponent<AudioSource>();
			DotController controller = dot.AddComponent<DotController>();
			controller._components._goSprite = make("Sprite", dot);
			controller._components._goSprite.AddComponent<tk2dSprite>();
			controller._components._goExplosion = make("Explosion", dot);
			controller._components._goExplosion.AddComponent<ParticleSystem>();
			controller._components._goMainCamera = camera;
			controller._components._goMainCameraSecond = cameraSecond;
			controller._components._cDotColors = (Color[])_cPalette.Clone();
			controller._components._auxTap = new AudioClip("tap", 0.1f);
			return dot;
		}

		// Prefabs are kept under an inactive holder, like assets outside the scene.
		private static GameComponents makePrefabs(GameObject root)
		{
			GameObject holder = make("Prefabs", root);
			// The holder is deactivated so its prefabs stay inert inside the scene.
			holder.SetActive(false);
			GameComponents parts = new GameComponents();
			for (int kind = 0; kind < 24; kind++)
				obstacleField(kind).SetValue(parts, makeObstacle(obstacleField(kind).Name.Substring(3), holder,
					kind % 2 == 0 ? eBehavior._eLeft : eBehavior._eRight));

			GameObject switcher = make("ColorSwitcher", holder);
			box(switcher, 1.5f, 1.5f);
			// A second box off the dot's path: the pickup switches the first one off, and the
			// unloader must still meet the switcher.
			box(switcher, 1f, 1f).center = new Vector3(10f, 0f, 0f);
			switcher.AddComponent<ColorSwitch>();
			make("Sprite", switcher).AddComponent<MeshRenderer>();
			parts._goColorSwitcher = switcher;

			GameObject finish = make("FinishLine", holder);
			box(finish, 20f, 0.5f, 10f);
			finish.AddComponent<FinishController>();
			parts._goFinishLine = finish;
			return parts;
		}

		// The GameComponents prefab field of an obstacle kind, e.g. _goCircle for _eCircle.
		private static System.Reflection.FieldInfo obstacleField(int kind)
		{
			// Builds "_go" plus the enum name without "_e"; every eElementEditor name therefore
			// needs a matching public GameComponents field.
			return typeof(GameComponents).GetField("_go" + ((eElementEditor)kind).ToString().Substring(2));
		}

		// A ring of the palette's four colours turning around a star.
		private static GameObject makeObstacle(string name, GameObject holder, eBehavior behaviour)
		{
			GameObject go = make(name, holder);
			box(go, 1f, 1f, 10f);
			Obstacle obstacle = go.AddComponent<Obstacle>();
			obstacle._fOffset = 7f;
			GameObject part = make("Part", go);
			GameObject[] elements = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				// The angles run 90, 0, -90 and -180 degrees. This puts elements 0 to 3 at the
				// top, right, bottom and left of a radius-3 ring, coloured red, yellow, blue and
				// green.
				float angle = (90f - i * 90f) * Mathf.Deg2Rad;
				elements[i] = make("Element" + i, part, 3f * (float)System.Math.Cos(angle), 3f * (float)System.Math.Sin(angle));
				elements[i].AddComponent<tk2dSprite>().color = _cPalette[i];
				box(elements[i], 0.8f, 0.8f);
				elements[i].AddComponent<Element>()._components._goSprite = elements[i];
			}
			GameObject star = make("Star", go);
			make("Sprite", star).AddComponent<tk2dSprite>();
			make("Glow", star);
			box(star, 1f, 1f);
			star.AddComponent<Star>();

			// Each obstacle has a single turning part, so the speed and behaviour arrays hold one
			// entry each.
			obstacle._components._goObstacles = new[] { part };
			obstacle._components._goObstaclesElements = elements;
			obstacle._components._eBevSpeed = new[] { eBevSpeed._eNormal };
			obstacle._components._eBrhavior = new[] { behaviour };
			obstacle._components._goStar = star;
			return go;
		}
	}
}
