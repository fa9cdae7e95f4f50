// The host example's scene of stage 00 level 01: the track's pieces, the player, the camera, the HUD,
// the pause menu, the lost screen and the spelling board. The target word is GATO.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Holds 26 letters in order; both the HUD alphabet and each spelling-board letter set are
	/// built from it, so a letter's index in those arrays matches its place here.
	/// </summary>
	const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

	/// <summary>
	/// Each (from, to) range becomes a child ground box centred at the midpoint, to - from wide and
	/// 1 high, at y -0.5 so its top lies at y 0. For example, (7, 12) gives a box 5 wide centred at
	/// 9.5. Between ranges there is no ground.
	/// </summary>
	static GameObject Piece(string name, params (float from, float to)[] grounds)
	{
		GameObject piece = Obj(name);
		foreach ((float from, float to) in grounds)
			Box(Picture(Obj(name + "-Ground", piece.transform, (from + to) / 2, -0.5f)), to - from, 1).layer = GroundLayer;
		return piece;
	}

	/// <summary>
	/// Adds a diamond spawner 0.6 above the piece's ground; the same count is used for both
	/// CantidadLineal and AltoArco, with a spacing of 1.
	/// </summary>
	static void Diamonds(GameObject piece, float x, Control_ObjetoDinamico.opcion order, int count, GameObject diamond) =>
		Add<Control_ObjetoDinamico>(Obj("Diamonds", piece.transform, x, 0.6f), d =>
		{
			d.isDiamante = true;
			d.objDiamante = diamond;
			d.tipoOrden = order;
			d.CantidadLineal = count;
			d.AltoArco = count;
			d.Distancia = 1;
		});

	/// <summary>
	/// Adds a trigger circle of radius 0.4 at height 0.6, named after the letter prefab, such as
	/// LetterG.
	/// </summary>
	static void Letter(GameObject piece, float x, GameObject letter) =>
		Add<Control_ObjetoDinamico>(Circle(Obj("Letter" + letter.name, piece.transform, x, 0.6f), 0.4f), d =>
		{
			d.isLetra = true;
			d.objLetra = letter;
		});

	/// <summary>
	/// Builds a 1.5 by 1 box button with a sprite, then hands it to the overload below.
	/// </summary>
	static Control_Menu_Interior Interior(string name, Transform parent, float x, float y, Action<Control_Menu_Interior> set) =>
		Interior(Box(Picture(Obj(name, parent, x, y)), 1.5f, 1), set);

	/// <summary>
	/// tiempo and factorTamano are set before the caller's set runs, so the caller can override
	/// them.
	/// </summary>
	static Control_Menu_Interior Interior(GameObject button, Action<Control_Menu_Interior> set) =>
		Add<Control_Menu_Interior>(button, i =>
		{
			i.tiempo = 0.1f;
			i.factorTamano = 1;
			set(i);
		});

	/// <summary>
	/// Gives a GUIText this text at font size 30; Show prints no screen position for GUIText
	/// objects.
	/// </summary>
	static GUIText Label(string name, Transform parent, float x, float y, string text) =>
		Add<GUIText>(Obj(name, parent, x, y), g => { g.text = text; g.fontSize = 30; });

	/// <summary>
	/// Builds 11 objects named name0 to name10 at x -5 to 5, one unit apart. When hidden is set,
	/// each one is deactivated.
	/// </summary>
	static Transform[] Row(string name, Transform parent, float y, bool hidden) =>
		Enumerable.Range(0, 11).Select(i =>
		{
			GameObject o = Picture(Obj(name + i, parent, -5 + i, y));
			return (hidden ? Hidden(o) : o).transform;
		}).ToArray();

	static void BuildStage00Level01()
	{
		// No own camera is made here: LevelCamera below serves this scene, and the root's
		// MainIncluded is filled in once Escena exists.
		GameObject root = AdditiveRoot("Stage00Level01", false);
		Transform r = root.transform;

		// Prefabs: the pickups and the track's pieces.
		GameObject diamond = Picture(Circle(Obj("Diamond"), 0.4f));
		Add<Control_Diamantes>(diamond, d =>
		{
			d.score = 100;
			d.mondeda = 1;
			d.monedaNormal = true;
			d.audio = Sound("DiamondSound", diamond.transform);
			d.destello = Particles("DiamondFlash", diamond.transform);
			d.EfectoEstrellas = Particles("DiamondStars", diamond.transform);
		});
		// Builds letter prefabs only for G, A and T, with sprites track-G, track-A and track-T.
		GameObject[] letters = "GAT".Select(c => Picture(Obj(c.ToString()), "track-" + c)).ToArray();

		// The start piece has ground from 0 to 12, four diamonds at x 4, the letter G at x 9 and a
		// balloon at (11, 1.2).
		GameObject start = Piece("PieceStart", (0, 12));
		Diamonds(start, 4, Control_ObjetoDinamico.opcion.LinealH, 4, diamond);
		Letter(start, 9, letters[0]);
		GameObject balloon = Picture(Circle(Obj("Balloon", start.transform, 11, 1.2f), 0.5f));
		Add<Control_Globos>(balloon, g =>
		{
			g.Act_GloboAzul = true;
			g.score = 500;
			g.AudioGlobo = Sound("BalloonPop", balloon.transform);
			g.EfectoGlobo = Particles("BalloonBurst", balloon.transform);
			g.Estrellas = Particles("BalloonStars", balloon.transform);
			g.Serpentina1 = Particles("Streamer1", balloon.transform);
			g.Serpentina2 = Particles("Streamer2", balloon.transform);
			g.Serpentina3 = Particles("Streamer3", balloon.transform);
			g.Hilo = Picture(Obj("BalloonString", balloon.transform, 0, -0.8f)).transform;
		});

		// The pit piece has ground only from 0 to 4 and from 7 to 12, leaving a gap three units
		// wide.
		GameObject pit = Piece("PiecePit", (0, 4), (7, 12));
		Add<Control_Booster_Attract>(Picture(Circle(Obj("Attract", pit.transform, 2, 0.6f), 0.4f)), a =>
		{
			a.NombreBooster = "Attract";
			a.tiempo = 5;
		});
		Letter(pit, 10, letters[1]);

		GameObject flat = Piece("PieceFlat", (0, 12));
		Diamonds(flat, 3, Control_ObjetoDinamico.opcion.LinealH, 5, diamond);
		GameObject arc = Piece("PieceArc", (0, 12));
		Diamonds(arc, 3, Control_ObjetoDinamico.opcion.Arco, 2, diamond);

		GameObject end1 = Piece("PieceTotem", (0, 12));
		Letter(end1, 2, letters[2]);
		// The totem's sprite is disabled, so Show lists it only if it has text; its 1 by 2 box is
		// a trigger.
		GameObject totem = Box(Picture(Obj("Totem", end1.transform, 5, 1)), 1, 2, true);
		totem.GetComponent<SpriteRenderer>().enabled = false;
		Add<Control_Toten>(totem);
		// The rock's layer matches the Player's layerCrash mask.
		Box(Picture(Obj("Rock", end1.transform, 9, 0.4f)), 0.8f, 0.8f, true).layer = CrashLayer;

		GameObject end2 = Piece("PieceEnd", (0, 12));
		// A trigger 20 high at x 4 of the last piece.
		Add<Control_StopCamara>(Box(Obj("StopCamera", end2.transform, 4, 0), 1, 20, true));

		// Ten prefabs are registered: three letters, the diamond and six pieces.
		foreach (GameObject prefab in letters.Concat(new[] { diamond, start, pit, flat, arc, end1, end2 }))
			Engine.Asset(prefab);

		// The HUD.
		GameObject hud = Obj("Interfaz", r);
		Transform h = hud.transform;
		Transform letterBar = Picture(Obj("LetterBar", h)).transform;
		GameObject pause = Picture(Obj("Pause", h));
		// This hidden icon is shared by the HUD's BoosterEscenas and the Player's
		// BoosterEscenasAct.
		Transform attractIcon = Picture(Hidden(Obj("Attract", h))).transform;
		GUIText score = Label("Score", h, 0.5f, 0.95f, "0");
		GUIText diamonds = Label("DiamondCount", h, 0.1f, 0.95f, "0");
		Add<Utilities_Moviles>(hud);
		Add<Control_Interfaz>(hud, c =>
		{
			c.BarraLetrasSP = letterBar;
			c.posicionLetras_Previa = Row("LetterPlace", letterBar, 0, false);
			// The corners at (-5.5, 0.5) and (5.5, -0.5) bracket the 11-place row, which spans x
			// -5 to 5.
			c.Corner_BarraLetrasSP = new[] { Obj("LetterBarCorner1", letterBar, -5.5f, 0.5f).transform, Obj("LetterBarCorner2", letterBar, 5.5f, -0.5f).transform };
			c.BarraBooster = Picture(Obj("BoosterBar", h)).transform;
			c.BarraDiamante = Picture(Obj("DiamondBar", h)).transform;
			c.TextoDiamanteNormal = diamonds;
			c.TextoPuntaje = score;
			c.Pausa = pause.transform;
			// Holds 26 hidden HUD letters with sprites bar-A to bar-Z.
			c.Alfabeto = Alphabet.Select(a => Picture(Hidden(Obj(a.ToString(), h)), "bar-" + a).transform).ToArray();
			c.BoosterEscenas = new[] { attractIcon };
			c.audioFinBooster = Sound("BoosterEnd", h);
			c.OrthInicial = 5;
		});

		// The camera.
		GameObject camera = Obj("LevelCamera", r, 6, 2, -10);
		// The tag lets Camera.main find this camera, which Game's tap, drag and show rely on.
		camera.tag = "MainCamera";
		Camera cam = Add<Camera>(camera);
		Add<AddCamaraForChild>(camera, a => a.CamaraEscena = camera.transform);
		// The background and clouds are children of the camera, so they move with it, at z 20 and
		// 19.
		GameObject background = Picture(Obj("Background1", camera.transform, 0, 0, 20));
		GameObject clouds = Picture(Obj("Clouds", camera.transform, 0, 3, 19));
		Add<CirculaFondo>(clouds, f => { f.fondo = clouds.GetComponent<Renderer>(); f.factor = 0.1f; });

		// The booster bar and its item on the track.
		GameObject bars = Obj("BoostBars", h);
		Transform continuous = Obj("ContinuousBar", bars.transform).transform;
		Transform selective = Obj("SelectiveBar", bars.transform).transform;
		Transform shieldIcon = Picture(Hidden(Obj("Shield", continuous))).transform;
		Control_BarraBoosts bar = Add<Control_BarraBoosts>(bars, b =>
		{
			b.Camara = cam;
			b.barraContinuos = continuous;
			// Each bar's two feet are 2 units apart.
			b.foot_c = new[] { Obj("ContinuousFoot1", continuous, 0, 0).transform, Obj("ContinuousFoot2", continuous, 2, 0).transform };
			b.barraSelectivos = selective;
			b.foot_s = new[] { Obj("SelectiveFoot1", selective, 0, 0).transform, Obj("SelectiveFoot2", selective, 2, 0).transform };
			b.BoostsContinuos = new[] { shieldIcon };
			b.BoostsSelectivos = new Transform[0];
		});
		// A trigger on the scene root, tagged Booster_Continuo, that points back to the booster
		// bar.
		GameObject shield = Box(Picture(Obj("Shield", r, 33, 0.6f)), 0.8f, 0.8f, true);
		shield.tag = "Booster_Continuo";
		Add<Booster>(shield, b =>
		{
			b.Control_BarraBoosts = bar;
			b.Score = 300;
			b.Sonido = Sound("ShieldSound", shield.transform);
			b.destello = Particles("ShieldFlash", shield.transform);
		});

		// The lost screen.
		GameObject lost = Obj("LostScreen", r);
		GameObject lostButtons = Obj("LostButtons", lost.transform);
		// These states, 3 and 1001, are the same values the final board's Menu and Replay buttons
		// use below.
		Button("LostMenu", lostButtons.transform, -2, 0, 3, KeyCode.M);
		Button("LostRetry", lostButtons.transform, 2, 0, 1001, KeyCode.R);
		Add<Escena_Perdida>(lost, e =>
		{
			e.Camara = camera.transform;
			e.Imagen_Fondo = Picture(Obj("LostBackground", lost.transform)).transform;
			e.Botones = lostButtons.transform;
			e.Interfaz = h;
			e.XCamaraInicial = 0;
		});

		// The player.
		GameObject player = Box(Picture(Obj("Player", r, 2, 0.5f)), 0.8f, 1);
		player.tag = "Player";
		player.layer = PlayerLayer;
		Add<Rigidbody2D>(player, b => b.gravityScale = 3);
		Add<Animator>(player);
		Transform p = player.transform;
		Add<Player>(player, pl =>
		{
			pl.factorVelocidad = 5;
			pl.CheckEnTierra = Obj("GroundCheck", p, 0, -0.5f).transform;
			// Ground and OneSideGround are layers 9 and 10, so the mask is 512 | 1024 = 1536.
			pl.LayerEnTierra = (1 << GroundLayer) | (1 << OneSideGroundLayer);
			pl.CheckCrash = Obj("CrashCheck", p, 0.5f, 0).transform;
			// Crash is layer 11, so the mask is 2048.
			pl.layerCrash = 1 << CrashLayer;
			pl.CheckEnCaerMuerte = Obj("DeathCheck", p, 0, -0.5f).transform;
			pl.humoCrash = Particles("CrashSmoke", p);
			pl.humoSalto = Particles("JumpSmoke", p);
			pl.humoCaida = Particles("LandSmoke", p);
			pl.fuerzaCrash = new Vector2(-4, 3);
			pl.AudioSaltar = Sound("JumpSound", p).transform;
			pl.AudioChocar = Sound("CrashSound", p).transform;
			pl.AudioMorir = Sound("DieSound", p).transform;
			pl.AudioSaltar2 = Sound("LandSound", p).transform;
			pl.AudioAttract = Sound("AttractSound", p).transform;
			pl.AudioCelebra = Sound("CheerSound", p).transform;
			pl.AudioCorrer = Sound("RunSound", p).transform;
			pl.Attract = Picture(Obj("AttractAura", p));
			pl.InicioParAttract = Particles("AttractStart", p);
			pl.ParAttract = Particles("AttractGlow", p);
			pl.EscenaPerdida = lost.transform;
			pl.BoosterEscenasAct = new[] { attractIcon };
		});
		// Camara is added after Player, so GetComponent<Player>() finds the component set up
		// above.
		Add<Camara>(camera, c =>
		{
			c.player = player.GetComponent<Player>();
			c.velNormal = 5;
			c.maxDeltaX = 4;
			c.minSize = 5;
			c.maxSize = 6;
			c.factorSize = 0.1f;
			c.minY = -5;
			c.maxY = 10;
			c.retraso = Obj("Retraso", camera.transform).transform;
			c.Act_Background1 = true;
			c.background_1 = background.transform;
			c.renderBg_1 = background.GetComponent<Renderer>();
			c.factorBg_1 = 0.01f;
			c.factorCentroBgY_1 = 0.1f;
		});

		// The pause menu.
		GameObject pauseMenu = Obj("PauseMenu", r);
		Transform buttons = Obj("PauseButtons", pauseMenu.transform).transform;
		// The HUD's Pause picture gets a 1 by 1 box and becomes the pause button, also bound to
		// key P.
		Interior(Box(pause, 1, 1), i => { i.ControlPause = true; i.EscenaPausada = pauseMenu.transform; i.aplicaTecla = KeyCode.P; });
		Add<Escena_Pausada>(pauseMenu, e =>
		{
			e.objBotones = buttons;
			e.Imagen_Fondo = Picture(Obj("PauseBackground", pauseMenu.transform)).transform;
			e.Menu_Pause = pause.transform;
			e.Menu_TextoPause = Text("Paused", buttons, 0, 2.5f, "Pause");
			e.Menu_Inicio = Interior("Resume", buttons, -3, 1, i => { i.ControlInicio = true; i.EscenaPausada = pauseMenu.transform; }).transform;
			e.Menu_Restar = Interior("Restart", buttons, 0, 1, i => i.ControlRestart = true).transform;
			e.Menu_FrreMP = Interior("FreeGames", buttons, 3, 1, i => i.ControlFreeMP = true).transform;
			e.Menu_Store = Interior("Store", buttons, 3, -1, i => i.ControlStore = true).transform;
			e.Menu_MuteMusic = Interior("MuteMusic", buttons, -3, -1, i =>
			{
				i.ControlMuteMusic = true;
				i.Menu_MuteMusic = i.transform;
				// Blank sprites of 64 by 64, named music-on and music-off.
				i.MusicOn = Blank("music-on");
				i.MusicOff = Blank("music-off");
			}).transform;
			e.Menu_MuteEffect = Interior("MuteEffects", buttons, 0, -1, i =>
			{
				i.ControlMuteEffect = true;
				i.Menu_MuteEffect = i.transform;
				i.EffectOn = Blank("effects-on");
				i.EffectOff = Blank("effects-off");
			}).transform;
		});

		// The scene: its track, its end check and its word.
		GameObject endCheck = Hidden(Box(Obj("EndCheck", r), 1, 20, true));
		Escena escena = Add<Escena>(Obj("Escena", r), e =>
		{
			// Each piece array pairs with a width array entry of 12, matching the ground ranges
			// built from 0 to 12.
			e.plataformasInicialesFijas = new[] { start, pit };
			e.DimensionplataformasInicialesFijas = new float[] { 12, 12 };
			e.plataformas = new[] { flat, arc };
			e.DimensionPlataformas = new float[] { 12, 12 };
			e.plataformasFinalesFijas = new[] { end1, end2 };
			e.DimensionplataformasFinalesFijas = new float[] { 12, 12 };
			e.cantidad = 5;
			e.dimension = 12;
			e.posInicialCamara = new Vector3(6, 2, 0);
			e.camaraEscena = camera.GetComponent<Camara>();
			e.final = Picture(Obj("FinishFlag", r)).transform;
			e.endCheck = endCheck.transform;
			e.factorEndCheck = 0.5f;
			e.musica = Sound(Obj("LevelMusic", r), "MusicSource");
			e.PuntajeFinalPosible = 1800;
			e.multiplicadorDeletreo = 2;
			e.nombreEscena = "Bosque";
			e.nombreNivel = "Gato";
			e.indicadorEtapa = "00";
			e.indicadorNivel = "01";
			e.PalabraObjetivo = "gato";
			e.personajeSilueta = Blank("cat-silhouette");
			e.personajeColoreado = Blank("cat-coloured");
			e.AudioObjetivo = Sound("WordSound", r);
			e.palabraInicial = Sound("WordIntro", r);
			e.retardoAudioInicial = 1;
		});
		Add<Detecta_fin>(endCheck, d => { d.tagPlayer = "Player"; d.controlEscena = escena; });
		// AdditiveRoot already added MainIncluded, so GetComponent finds it here.
		root.GetComponent<MainIncluded>().isScene = true;
		root.GetComponent<MainIncluded>().objScene = escena;

		// The spelling board and the final screen.
		GameObject spelling = Obj("Deletreo", r);
		Transform s = spelling.transform;
		GameObject board = Hidden(Obj("Board", s));
		GameObject results = Hidden(Obj("Results", s));
		GameObject finalButtons = Hidden(Obj("FinalButtons", s));
		// For each of the characters 1, 2 and 3, x = 2 * (n - '2') gives -2, 0 and 2, with four
		// transforms per star in this order. Star 1 takes indices 0 to 3, star 2 takes 4 to 7 and
		// star 3 takes 8 to 11, as assigned below.
		Transform[] stars = "123".SelectMany(n => new[]
		{
			Picture(Obj("Star" + n, results.transform, 2 * (n - '2'), 1)).transform,
			Picture(Hidden(Obj("StarFill" + n, results.transform, 2 * (n - '2'), 1))).transform,
			Picture(Hidden(Obj("StarDone" + n, results.transform, 2 * (n - '2'), 1))).transform,
			Picture(Hidden(Obj("Sparkle" + n, results.transform, 2 * (n - '2'), 1))).transform,
		}).ToArray();
		Control_Menu_Deletreo deletreo = Add<Control_Menu_Deletreo>(spelling, d =>
		{
			d.objDeletreo = board.transform;
			d.BackgroundDeletreo = Picture(Obj("BoardBackground", s, 0, 0, 1)).transform;
			d.objFinal = results.transform;
			d.BackgroundFinal = Picture(Obj("ResultsBackground", results.transform, 0, 0, 1)).transform;
			d.objBotoneraFinal = finalButtons.transform;
			d.objScore = score;
			d.Personaje = Picture(Obj("Character", board.transform, 4, 0)).transform;
			d.padreAlfabetoUsable = Obj("Letters", board.transform).transform;
			d.posFinalLetra_Previo = Row("Slot", board.transform, 1.5f, true);
			d.posInicialLetra_Previo = Row("Tray", board.transform, -1.5f, true);
			d.EstrellaN1 = stars[0]; d.EstrellaL1 = stars[1]; d.EstrellaS1 = stars[2]; d.particula1 = stars[3];
			d.EstrellaN2 = stars[4]; d.EstrellaL2 = stars[5]; d.EstrellaS2 = stars[6]; d.particula2 = stars[7];
			d.EstrellaN3 = stars[8]; d.EstrellaL3 = stars[9]; d.EstrellaS3 = stars[10]; d.particula3 = stars[11];
			d.EfectosDeletreo = Hidden(Obj("Effects", s)).transform;
			d.TexturaEstrellas = new Texture2D(64, 64) { name = "star-fill" };
			d.Pivote = new Vector2(0.5f, 0.5f);
			// All three rects are 64 wide and 1 high on the 64 by 64 star texture.
			d.rectEstrella1 = d.rectEstrella2 = d.rectEstrella3 = new Rect(0, 0, 64, 1);
			d.PuntajeFinal = Label("FinalScore", s, 0.5f, 0.6f, "0");
			d.Diamantes = diamonds;
			d.limiteEfectos = 1;
			d.factorEfectos = 0;
			// new Uri needs Game.StatsUrl to be an absolute URI already set by Game.Start;
			// otherwise it throws while the scene is being built.
			d.direccionPing = new Uri(Game.StatsUrl).Host;
			d.urlEstadistica = Game.StatsUrl;
		});
		// Called twice, so each letter name exists twice under s, in two sets that both start
		// hidden. Each letter has a 0.9 box, a child sound and a mover pointing to deletreo.
		Transform[] LetterSet(string sprite) => Alphabet.Select(a =>
		{
			GameObject l = Box(Picture(Hidden(Obj(a.ToString(), s)), sprite + a), 0.9f, 0.9f);
			Sound("LetterSound", l.transform);
			Add<Control_MoverLetra>(l, m => m.Control_menu = deletreo);
			return l.transform;
		}).ToArray();
		deletreo.AlfabetoActivas = LetterSet("letter-");
		deletreo.AlfabetoInactivos = LetterSet("letter-grey-");
		// Makes a 2 by 1 box button at y 0 that refers back to deletreo and is bound to the given
		// key.
		Control_Menu_Final_Botonera Botonera(string name, Transform parent, float x, KeyCode key) =>
			Add<Control_Menu_Final_Botonera>(Box(Picture(Obj(name, parent, x, 0)), 2, 1), b => { b.Control_Menu_Final = deletreo; b.aplicaTecla = key; });
		// The Next button is on the board, bound to key N.
		Botonera("Next", board.transform, 0, KeyCode.N).Next = true;
		Control_Menu_Final_Botonera menu = Botonera("Menu", finalButtons.transform, -2, KeyCode.M);
		menu.Menu = true;
		menu.estadoMenu = 3;
		Control_Menu_Final_Botonera replay = Botonera("Replay", finalButtons.transform, 2, KeyCode.R);
		replay.Replay = true;
		replay.estadoReplay = 1001;
	}
}
