using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void SetGameStateMakesOnlyTheMovesItAllows()
	{
		using Play play = new Play();
		FieldInfo state = typeof(MainController).GetField("gameState", BindingFlags.Static | BindingFlags.NonPublic);
		FieldInfo reload = typeof(MainController).GetField("recargaEscena", BindingFlags.Static | BindingFlags.NonPublic);
		(int from, int to, int expected)[] moves =
		{
			(-1, 1, -1), (-1, 0, 0), (0, 2, 0), (0, 1, 1), (1, 3, 1), (1, 2, 2), (2, 3, 3), (3, 1, 3), (3, 2, 2), (2, 1, 1),
			(1, 4, 4), (4, 5, 5), (5, 4, 4), (4, 1, 1), (5, 1, 1), (3, 100, 100), (100, 3, 100), (100, 1001, 1001), (1001, 3, 3), (1001, 1, 1001),
		};
		// Each row forces a state, asks for a move and checks the result. When the result equals
		// the start state, the move was refused. For example, 1→3 stays at 1 while 2→3 goes to 3,
		// and 100 only leaves for 1001.
		foreach ((int from, int to, int expected) in moves)
		{
			state.SetValue(null, from);
			MainController.SetGameState(to);
			// The move is part of the tuple, so a failure names it.
			Assert.Equal((from, to, expected), (from, to, Play.State));
		}
		// The table's 100→1001 move did not set the reload flag.
		Assert.False((bool)reload.GetValue(null));
		// Asking for 1001 while already at 1001 does set it.
		MainController.SetGameState(1001);
		Assert.True((bool)reload.GetValue(null));
	}

	[Fact]
	public void ScoreCountsUpAndShowsThousandsWithDots()
	{
		using Play play = new Play(Play.Confirmed);
		play.ToLevel();
		Control_Interfaz hud = Play.Get<Control_Interfaz>("Interfaz");
		GUIText score = Play.Get<GUIText>("Score");
		Control_Interfaz.sumarScore(5000);
		hud.UpdateInterfaz();
		// One update moves the shown score only part of the way to 5.000.
		Assert.Equal("1.800", score.text);
		hud.UpdateInterfaz();
		hud.UpdateInterfaz();
		Assert.Equal("5.000", score.text);
		Control_Interfaz.sumarScore(1229567);
		// 700 updates cover the further 1.229.567.
		for (int i = 0; i < 700; i++) hud.UpdateInterfaz();
		Assert.Equal("1.234.567", score.text);
	}

	/// <summary>
	/// Eleven inactive transforms, name0 to name10, with x equal to the index.
	/// </summary>
	static Transform[] Row(string name, float y) => Enumerable.Range(0, 11).Select(i =>
	{
		GameObject o = new GameObject(name + i);
		o.SetActive(false);
		o.transform.position = new Vector3(i, y, 0);
		return o.transform;
	}).ToArray();

	/// <summary>
	/// A spelling board built without a scene. Bonus is sized to the word before the positions are
	/// assigned.
	/// </summary>
	static Control_Menu_Deletreo Board(string word)
	{
		Engine.Reset();
		Control_Menu_Deletreo board = new GameObject("Deletreo").AddComponent<Control_Menu_Deletreo>();
		board.posFinalLetra_Previo = Row("Slot", 1);
		board.posInicialLetra_Previo = Row("Tray", -1);
		typeof(Control_Menu_Deletreo).GetField("PalabraObjetivo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(board, word);
		typeof(Control_Menu_Deletreo).GetField("Bonus", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(board, new Transform[word.Length]);
		board.AsignarNuevasPosicion();
		return board;
	}

	[Fact]
	public void SpellingSlotsAreCentredByWordLength()
	{
		// The first slot is (11 − length) / 2, rounded down. For GATO, 7 / 2 gives 3; for
		// HIPOPOTAMOS, it gives 0.
		foreach ((string word, int first) in new[] { ("A", 5), ("SOL", 4), ("GATO", 3), ("CABALLO", 2), ("MARIPOSA", 1), ("HIPOPOTAMOS", 0) })
		{
			Control_Menu_Deletreo board = Board(word);
			Assert.Equal(Enumerable.Range(first, word.Length).Select(i => "Slot" + i), board.posFinalLetra.Select(p => p.name));
			Assert.Equal(Enumerable.Range(first, word.Length).Select(i => "Tray" + i), board.posInicialLetra.Select(p => p.name));
			// The word slots are shown and empty, and the trays are full.
			Assert.All(board.posFinalLetra, p => Assert.True(p.posicion.gameObject.activeSelf && !p.estado));
			Assert.All(board.posInicialLetra, p => Assert.True(p.estado));
		}
	}

	[Fact]
	public void AOneLetterWordIsShuffledIntoItsTray()
	{
		Control_Menu_Deletreo board = Board("A");
		Escena.PalabraObjetivoStatic = "A";
		AddCamaraForChild.camaraEstatica = new GameObject("Camera").AddComponent<Camera>().transform;
		board.AlfabetoActivas = board.AlfabetoInactivos = new Transform[0];
		board.PuntajeFinal = board.gameObject.AddComponent<GUIText>();
		board.BackgroundDeletreo = board.BackgroundFinal = board.Personaje = board.gameObject.AddComponent<SpriteRenderer>().transform;
		// Start is private, so it is called by reflection.
		typeof(Control_Menu_Deletreo).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(board, null);
		board.DesordenarLetrasIniciales();
		// With one letter, the shuffle can only leave it in Tray5.
		Assert.Equal("Tray5", board.posInicialLetra[0].posicion.name);
	}

	[Fact]
	public void LettersArePlacedFreedAndSwapped()
	{
		Control_Menu_Deletreo board = Board("GA");
		Transform slot4 = board.posFinalLetra[0].posicion, slot5 = board.posFinalLetra[1].posicion;
		Transform tray4 = board.posInicialLetra[0].posicion, tray5 = board.posInicialLetra[1].posicion;
		Transform g = new GameObject("G").transform, a = new GameObject("A").transform;

		// Dropped near a free word slot: it takes the slot.
		board.Liberrar_Casillero(tray4);
		// Off by 0.3 and 0.2, the letter is still close enough to take slot5.
		g.position = slot5.position + new Vector3(0.3f, 0.2f, 0);
		Assert.Same(slot5, board.Colocar_Letra(g, tray4.position, tray4, 0.5f));
		Assert.Equal(slot5.position, g.position);
		Assert.Equal(("G", true), (board.posFinalLetra[1].letraPosicionada, board.posFinalLetra[1].estado));

		// A quick tap from a tray: it goes to the first free word slot.
		board.Liberrar_Casillero(tray5);
		// Far from every slot, so only the quick-tap rule can place it.
		a.position = new Vector3(20, 20, 0);
		Assert.Same(slot4, board.Colocar_LetraAutomatica(a, tray5.position, tray5));
		Assert.Equal("A", board.posFinalLetra[0].letraPosicionada);

		// Dropped nowhere, slowly: no slot.
		board.Liberrar_Casillero(slot4);
		Assert.False(board.posFinalLetra[0].estado);
		Assert.Null(board.Colocar_Letra(a, slot4.position, slot4, 0.5f));

		// A quick tap from a word slot: back to the first free tray, the word slot emptied.
		Assert.Same(tray4, board.Colocar_Letra(a, slot4.position, slot4, 0.1f));
		// "*" marks an empty word slot.
		Assert.Equal("*", board.posFinalLetra[0].letraPosicionada);
		Assert.Equal(tray4.position, a.position);

		board.Ocupar_Casillero(slot4, g);
		Assert.Equal(("G", true), (board.posFinalLetra[0].letraPosicionada, board.posFinalLetra[0].estado));
	}

	/// <summary>
	/// Sets the final score to percent of a possible 100 and fills the stars until the level's
	/// stars are saved. Returns -1 if they never are.
	/// </summary>
	static int Stars(int percent)
	{
		Engine.Reset();
		Engine.Step();
		Escena.PuntajeFinalPosibleStatic = 100;
		Escena.multiplicadorDeletreoStatic = 1;
		Escena.indicadorEtapaStatic = "00";
		Escena.indicadorNivelStatic = "01";
		Transform Star(string name)
		{
			GameObject star = new GameObject(name);
			// Only the N stars start out active.
			star.SetActive(name[0] == 'N');
			return star.AddComponent<SpriteRenderer>().transform;
		}
		GameObject o = new GameObject("Deletreo");
		Control_Menu_Deletreo board = o.AddComponent<Control_Menu_Deletreo>();
		board.PuntajeFinal = o.AddComponent<GUIText>();
		board.PuntajeFinal.text = percent.ToString();
		board.EstrellaN1 = Star("N1"); board.EstrellaN2 = Star("N2"); board.EstrellaN3 = Star("N3");
		board.EstrellaL1 = Star("L1"); board.EstrellaL2 = Star("L2"); board.EstrellaL3 = Star("L3");
		board.EstrellaS1 = Star("S1"); board.EstrellaS2 = Star("S2"); board.EstrellaS3 = Star("S3");
		board.particula1 = Star("P1"); board.particula2 = Star("P2"); board.particula3 = Star("P3");
		board.TexturaEstrellas = new Texture2D(64, 64);
		board.rectEstrella1 = board.rectEstrella2 = board.rectEstrella3 = new Rect(0, 0, 64, 1);
		board.direccionPing = string.Empty;
		for (int i = 0; i < 1000 && !PlayerPrefs.HasKey("TARITA-GAME-00-01-STARS"); i++)
			board.RellenarEstrellas();
		// S1 is shown only above 29 percent.
		Assert.Equal(percent > 29, board.EstrellaS1.gameObject.activeSelf);
		return PlayerPrefs.GetInt("TARITA-GAME-00-01-STARS", -1);
	}

	[Fact]
	public void StarsFillByTheShareOfThePossibleScore()
	{
		using Play play = new Play();
		// 20 → 0, 45 → 1, 80 → 2, 100 → 3 stars.
		Assert.Equal(0, Stars(20));
		Assert.Equal(1, Stars(45));
		Assert.Equal(2, Stars(80));
		Assert.Equal(3, Stars(100));
	}

	[Fact]
	public void EmailWindowOkAndCancelOnFirstAndLaterVisits()
	{
		using (Play first = new Play())
		{
			first.Do("run 3", "click Cancel", "run 0.5");
			// Cancelling on the first visit leaves the first-check flag at 0.
			Assert.Equal(0, PlayerPrefs.GetInt("TARITA-EMAIL-FIRST-CHECK"));
			Assert.Equal(5, Play.State);
		}
		using (Play none = new Play(Play.Confirmed))
		{
			none.Do("run 3", "key E", "run 0.5");
			// With no saved email, E opens the input window, not the change button.
			Assert.True(Play.Shown("InputEmail"));
			Assert.False(Play.Shown("ChangeEmail"));
		}
		using Play later = new Play(Play.Confirmed, "TARITA-EMAIL=old@example.org", "TARITA-EMAIL-SEND=1");
		later.Do("run 3", "key E", "run 0.5", "tap ChangeEmail", "run 0.5");
		Assert.Equal(5, Play.State);
		later.Do("click Cancel", "run 0.5");
		// Cancelling the change goes back from state 5 to state 4.
		Assert.Equal(4, Play.State);
		later.Do("tap ChangeEmail", "run 0.5", "type new@example.org", "click OK", "run 0.5");
		Assert.Equal(4, Play.State);
		Assert.Equal("new@example.org", Play.Pref("TARITA-EMAIL"));
		// Saving a new email leaves the send flag at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("TARITA-EMAIL-SEND"));
	}

	[Fact]
	public void MuteButtonsFlipTheSavedFlagTheirSpriteAndTheTaggedSources()
	{
		Engine.Reset();
		AudioSource Tagged(string tag)
		{
			GameObject o = new GameObject(tag) { tag = tag };
			return o.AddComponent<AudioSource>();
		}
		Sprite Blank() => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		AudioSource music = Tagged("MusicSource"), effect = Tagged("EffectSource");
		GameObject button = new GameObject("Mute");
		SpriteRenderer picture = button.AddComponent<SpriteRenderer>();
		// Both mute components sit on one button and share its SpriteRenderer.
		Control_Menu_Interior muteMusic = button.AddComponent<Control_Menu_Interior>();
		muteMusic.ControlMuteMusic = true;
		muteMusic.Menu_MuteMusic = button.transform;
		muteMusic.MusicOn = Blank();
		muteMusic.MusicOff = Blank();
		Control_Menu_Interior muteEffect = button.AddComponent<Control_Menu_Interior>();
		muteEffect.ControlMuteEffect = true;
		muteEffect.Menu_MuteEffect = button.transform;
		muteEffect.EffectOn = Blank();
		muteEffect.EffectOff = Blank();

		Assert.True(muteMusic.Acciona());
		// The music button mutes only sources tagged MusicSource and saves 1.
		Assert.Equal((1, true, false), (PlayerPrefs.GetInt("BRAVONOR-GLOBAL-MUSIC"), music.mute, effect.mute));
		Assert.Same(muteMusic.MusicOff, picture.sprite);
		// A second press flips the flag, the mute and the sprite back.
		Assert.True(muteMusic.Acciona());
		Assert.Equal((0, false), (PlayerPrefs.GetInt("BRAVONOR-GLOBAL-MUSIC"), music.mute));
		Assert.Same(muteMusic.MusicOn, picture.sprite);

		Assert.True(muteEffect.Acciona());
		Assert.Equal((1, true, false), (PlayerPrefs.GetInt("BRAVONOR-GLOBAL-EFFECT"), effect.mute, music.mute));
		Assert.Same(muteEffect.EffectOff, picture.sprite);
		Assert.True(muteEffect.Acciona());
		Assert.Equal((0, false), (PlayerPrefs.GetInt("BRAVONOR-GLOBAL-EFFECT"), effect.mute));
	}

	[Fact]
	public void ACrashSlowsThePlayerUntilItJumps()
	{
		using Play play = new Play(Play.Confirmed);
		play.ToLevel();
		// Jumps the pit, then runs into the rock without jumping.
		play.Do("run 2.8", "touch 0.3", "run 4");
		Rigidbody2D body = Play.Get<Rigidbody2D>("Player");
		float slowest = body.velocity.x;
		// 150 steps of 0.02 cover 3 seconds.
		for (int i = 0; i < 150; i++)
		{
			play.Do("run 0.02");
			slowest = Math.Min(slowest, body.velocity.x);
		}
		// The crash pushes the player backwards.
		Assert.True(slowest < 0);
		Assert.True(Camara.choque || !Camara.lockCamara);
		Assert.True(body.transform.position.x < 45);
	}

	[Fact]
	public void AWrongWordKeepsTheScoreAndCountsNoWord()
	{
		using Play play = new Play(Play.Confirmed);
		play.ToLevel();
		play.ToBoard();
		// The HUD shows dots, while the final score has none.
		string score = Play.Any("Score").GetComponent<GUIText>().text.Replace(".", string.Empty);
		play.Spell("T", "A", "G", "O");
		Assert.Equal(score, Play.Get<GUIText>("FinalScore").text);
		Assert.Equal("TAGO", Play.Pref("TARITA-GAME-00-01-WORD-SPELL"));
		Assert.Equal(0, PlayerPrefs.GetInt("TARITA-STAGE-00-WORDS"));
		Assert.Equal("cat-silhouette", Play.Any("Character").GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(Play.Shown("Menu"));

		// A letter taken back out of its word slot leaves the slot empty.
		using Play again = new Play(Play.Confirmed);
		again.ToLevel();
		again.ToBoard();
		// Dragging O back to Tray6 empties Slot6, so only GAT is spelled.
		again.Do("drag G Slot3", "drag A Slot4", "drag T Slot5", "drag O Slot6", "drag O Tray6", "tap Next", "run 4");
		Assert.Equal("GAT", Play.Pref("TARITA-GAME-00-01-WORD-SPELL"));
		Assert.Equal(0, PlayerPrefs.GetInt("TARITA-STAGE-00-WORDS"));
	}
}
