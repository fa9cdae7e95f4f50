// The host example's scenes, built in code in place of Unity's scene files: only the objects that the
// scripts sit on and the field values they use. Pictures and sounds are blank placeholders.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Scene indices used as keys in Engine.Scenes. Game.Start loads Main, index 0, first.
	/// </summary>
	public const int Main = 0, StageMenu = 1, LevelMenu = 2, Comic = 3, Stage00Level01 = 4;
	/// <summary>
	/// LayerMask.Define names these layers in Register, and the layer masks in the level are built
	/// from them.
	/// </summary>
	const int PlayerLayer = 8, GroundLayer = 9, OneSideGroundLayer = 10, CrashLayer = 11;

	public static void Register()
	{
		// Stores each builder by index; a scene is built only when Engine loads that index.
		Engine.Scenes[Main] = BuildMain;
		Engine.Scenes[StageMenu] = BuildStageMenu;
		Engine.Scenes[LevelMenu] = BuildLevelMenu;
		Engine.Scenes[Comic] = BuildComic;
		Engine.Scenes[Stage00Level01] = BuildStage00Level01;
		// Script execution order, as set in Unity's project settings: MainController after the others.
		Engine.ExecutionOrder[typeof(MainController)] = 100;
		LayerMask.Define(PlayerLayer, "Player");
		LayerMask.Define(GroundLayer, "Ground");
		LayerMask.Define(OneSideGroundLayer, "OneSideGround");
		LayerMask.Define(CrashLayer, "Crash");
	}

	// ---------- helpers ----------

	internal static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		// The parent is set before localPosition, so x, y and z are relative to the parent; with a
		// null parent they are world coordinates.
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static GameObject Hidden(GameObject o)
	{
		// Deactivates the object and returns it, so it can be wrapped around Obj calls.
		o.SetActive(false);
		return o;
	}

	static T Add<T>(GameObject o, Action<T> set = null) where T : Component
	{
		T c = o.AddComponent<T>();
		// set runs right after AddComponent, before Add returns, so fields are filled before any
		// later builder line reads them.
		set?.Invoke(c);
		return c;
	}

	static Sprite Blank(string name, int width = 64, int height = 64)
	{
		// The sprite covers the whole texture with a centre pivot; both the texture and the sprite
		// carry the name.
		Sprite s = Sprite.Create(new Texture2D(width, height) { name = name }, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	static GameObject Picture(GameObject o, string sprite = null)
	{
		// Without a sprite name, the sprite is named after the object.
		Add<SpriteRenderer>(o, r => r.sprite = Blank(sprite ?? o.name));
		return o;
	}

	static GameObject Box(GameObject o, float width, float height, bool trigger = false)
	{
		// Solid unless trigger is passed as true.
		Add<BoxCollider2D>(o, b => { b.size = new Vector2(width, height); b.isTrigger = trigger; });
		return o;
	}

	static GameObject Circle(GameObject o, float radius)
	{
		// Circles are always triggers.
		Add<CircleCollider2D>(o, c => { c.radius = radius; c.isTrigger = true; });
		return o;
	}

	static AudioSource Sound(GameObject o, string tag = "EffectSource")
	{
		// Sound effects default to the EffectSource tag, while music objects are tagged
		// MusicSource.
		o.tag = tag;
		return Add<AudioSource>(o, a => a.clip = new AudioClip(o.name, 1));
	}

	/// <summary>
	/// Makes a new child object for the sound under parent.
	/// </summary>
	static AudioSource Sound(string name, Transform parent, string tag = "EffectSource") => Sound(Obj(name, parent), tag);

	static ParticleSystem Particles(string name, Transform parent) => Add<ParticleSystem>(Obj(name, parent));

	internal static Transform Text(string name, Transform parent, float x, float y, string text = "")
	{
		GameObject o = Obj(name, parent, x, y);
		Add<TextMesh>(o, t => t.text = text);
		return o.transform;
	}

	/// <summary>
	/// state is stored as nuevoEstadoEscena; each button gets a sprite, a width by height box, a
	/// 0.1 tiempo and factorTamano 1.
	/// </summary>
	static BotonGUI Button(string name, Transform parent, float x, float y, int state, KeyCode key = KeyCode.None, bool active = true, float width = 2, float height = 1)
	{
		GameObject o = Box(Picture(Obj(name, parent, x, y)), width, height);
		return Add<BotonGUI>(o, b =>
		{
			b.nuevoEstadoEscena = state;
			b.aplicaTecla = key;
			b.activo = active;
			b.tiempo = 0.1f;
			b.factorTamano = 1;
		});
	}

	// The root of an additive scene, handed to MainController by MainIncluded.
	static GameObject AdditiveRoot(string name, bool ownCamera)
	{
		GameObject root = Obj(name);
		// With ownCamera, a camera child is placed at z -10 and passed to MainIncluded.
		MainIncluded main = Add<MainIncluded>(root, m => m.aplicaMainController = true);
		if (ownCamera)
			main.camara = Add<Camera>(Obj(name + "Camera", root.transform, 0, 0, -10)).transform;
		return root;
	}

	// ---------- scene 0: MainController ----------

	static void BuildMain()
	{
		// Tagged MainCamera so Camera.main finds it while this scene is shown.
		GameObject camera = Obj("MainCamera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		Camera cam = Add<Camera>(camera);
		AudioSource music = Sound(Obj("Music"), "MusicSource");

		GameObject presenter = Picture(Obj("Presenter"));
		GameObject menuMain = Picture(Obj("MainMenu"));
		// The button states 2, 4 and 1 here line up with Control_Menu_Extras below: initialState
		// 4, mailState 5 and returnState 1.
		Button("Play", menuMain.transform, 0, 0, 2, KeyCode.Return);
		Button("ExtrasButton", menuMain.transform, 0, -2, 4, KeyCode.E);

		GameObject menuExtras = Picture(Obj("Extras"));
		Button("ExtrasBack", menuExtras.transform, -5, -3.5f, 1, KeyCode.B);
		Transform inputEmail = Button("InputEmail", menuExtras.transform, 0, 0, 5).transform;
		// InputEmail and ChangeEmail sit at the same spot with the same state 5.
		Transform changeEmail = Button("ChangeEmail", menuExtras.transform, 0, 0, 5).transform;

		GameObject loadingStart = Picture(Obj("LoadingStart"));
		GameObject loadingGame = Obj("LoadingGame");
		GameObject picture = Picture(Obj("LoadingPicture", loadingGame.transform));
		Add<Control_Loading>(loadingGame, l =>
		{
			l.BackgroundLoading = new[] { Blank("loading-forest"), Blank("loading-river"), Blank("loading-mountain") };
			l.Background_Loading = picture.transform;
		});
		// The Continue button, with state -1 and swContinue set, is handed to MainController as
		// continueLoading.
		BotonGUI next = Button("Continue", loadingGame.transform, 5, -3.5f, -1, KeyCode.Return);
		next.swContinue = true;
		GameObject icon = Picture(Obj("LoadingIcon", loadingGame.transform, 5, -3.5f));

		Add<Exit>(Obj("Exit"));
		Add<Control_Menu_Extras>(Obj("MenuExtras"), e =>
		{
			e.inputEmail = inputEmail;
			e.changeEmail = changeEmail;
			e.initialState = 4;
			e.mailState = 5;
			e.returnState = 1;
		});

		Add<MainController>(Obj("MainController"), m =>
		{
			m.presenter = presenter;
			m.timePresenter = 2;
			m.loadingStart = loadingStart;
			m.timeLoadingStart = 0.5f;
			m.loadingGame = loadingGame;
			m.continueLoading = next.gameObject;
			m.iconLoadingGame = icon;
			m.timeLoadingGame = 1;
			m.menuMain = menuMain;
			m.menuExtras = menuExtras;
			m.camara = cam;
			m.posCamara = new Vector3(0, 0, -10);
			m.musica = music;
			// These fields get the scene index constants, so each switch of scene goes to a
			// registered builder.
			m.sceneStageMenu = StageMenu;
			m.sceneLevelMenu00 = LevelMenu;
			m.sceneComic00 = Comic;
			m.sceneStage00Level01 = Stage00Level01;
		});
	}

	// ---------- scene 1: stage menu ----------

	static void BuildStageMenu()
	{
		GameObject root = AdditiveRoot("StageMenu", true);
		Transform stages = Obj("Stages", root.transform).transform;
		Transform[] cards = new Transform[3];
		for (int i = 0; i < cards.Length; i++)
		{
			string id = "0" + i;
			// Cards sit 6 units apart, each 4 by 3. Only the first is active and bound to Return.
			BotonGUI card = Button("Stage" + id, stages, i * 6, 0, 3, i == 0 ? KeyCode.Return : KeyCode.None, i == 0, 4, 3);
			Transform t = cards[i] = card.transform;
			// The lambda runs inside Add before the loop moves on, so i, id and t hold this card's
			// values: starsNeeded is 0, 3 and 6 for stages 00, 01 and 02.
			Add<Control_Calculo_Menu_Stage>(card.gameObject, s =>
			{
				s.stageId = id;
				s.starsNeeded = i * 3;
				s.border = Picture(Obj("Stage" + id + "-Border", t)).transform;
				// In front of the card: a tap on a locked stage meets the picture, not the button.
				s.locked = Box(Picture(Obj("Stage" + id + "-Locked", t, 0, 0, -0.1f)), 4, 3).transform;
				s.starsCount = Text("Stage" + id + "-Stars", t, -1, -1).GetComponent<TextMesh>();
				s.totalStars = Text("Stage" + id + "-TotalStars", t, 1, -1).GetComponent<TextMesh>();
				s.valueTotalStars = 9;
				s.wordsCount = Text("Stage" + id + "-Words", t, -1, -1.5f).GetComponent<TextMesh>();
				s.totalWords = Text("Stage" + id + "-TotalWords", t, 1, -1.5f).GetComponent<TextMesh>();
				s.valueTotalWords = 3;
			});
		}
		Add<MenuStages>(root, m =>
		{
			m.escenas = cards;
			m.baseMenu = stages;
			m.teclaLeft = KeyCode.LeftArrow;
			m.teclaRight = KeyCode.RightArrow;
		});
		Button("StagesBack", root.transform, -6, -3.5f, 1, KeyCode.B);
	}

	// ---------- scene 2: level menu of stage 00 ----------

	static void BuildLevelMenu()
	{
		GameObject root = AdditiveRoot("LevelMenu", true);
		for (int i = 0; i < 3; i++)
		{
			string id = "0" + (i + 1);
			// Level cards 01 to 03 sit at x -5, 0 and 5, all with state 100 and key Return; only
			// the first is active, and the other two get a lock icon.
			BotonGUI card = Button("Level" + id, root.transform, -5 + i * 5, 0, 100, KeyCode.Return, i == 0, 4, 3);
			Transform t = card.transform;
			if (i > 0) card.lockIcon = Picture(Obj("Level" + id + "-ButtonLock", t)).transform;
			Add<Control_Calculo_Menu_Level>(card.gameObject, l =>
			{
				l.stageId = "00";
				l.levelId = id;
				// levelPosition counts from 0, while levelId counts from 01.
				l.levelPosition = i;
				l.valueLetterTotal = 4;
				l.background = Picture(Obj("Level" + id + "-Background", t)).transform;
				l.locked = Picture(Obj("Level" + id + "-Locked", t)).transform;
				l.starBackground = Picture(Obj("Level" + id + "-StarBackground", t)).transform;
				l.character = Picture(Obj("Level" + id + "-Character", t)).transform;
				l.wordBackground = Picture(Obj("Level" + id + "-WordBackground", t)).transform;
				l.star1 = Picture(Hidden(Obj("Level" + id + "-Star1", t))).transform;
				l.star2 = Picture(Hidden(Obj("Level" + id + "-Star2", t))).transform;
				l.star3 = Picture(Hidden(Obj("Level" + id + "-Star3", t))).transform;
				l.letterCount = Text("Level" + id + "-Letters", t, -1, -1).GetComponent<TextMesh>();
				l.letterTotal = Text("Level" + id + "-TotalLetters", t, 1, -1).GetComponent<TextMesh>();
			});
		}
		// The back button returns to state 2, as the stage menu's back button returns to state 1.
		Button("LevelsBack", root.transform, -6, -3.5f, 2, KeyCode.B);
	}

	// ---------- scene 3: comic of stage 00 ----------

	static void BuildComic()
	{
		GameObject root = AdditiveRoot("Comic", false);
		// Tagged MainCamera; its Camera component is added inside the Control_Comic set below.
		GameObject camera = Obj("ComicCamera", root.transform, 0, 0, -10);
		camera.tag = "MainCamera";
		Add<Control_Comic>(root, c =>
		{
			// Three panels, 20 units apart along x.
			c.comics = Enumerable.Range(0, 3).Select(i => new Control_Comic.ItemComic
			{
				itemTrans = Picture(Obj("Panel" + (i + 1), root.transform, i * 20, 0)).transform,
				anguloFinal = 5,
				tiempoSiguiente = 1,
				camSizeFinal = 4,
			}).ToArray();
			c.camara = Add<Camera>(camera);
			c.deltaCamara = new Vector3(0, 0, -10);
			c.tiempoFinal = 1;
			c.tiempoMinimo = 0.5f;
			c.activaTecla = KeyCode.Space;
			c.nextScene = 1001;
			c.musica = Sound(Obj("ComicMusic", root.transform), "MusicSource");
		});
	}
}
