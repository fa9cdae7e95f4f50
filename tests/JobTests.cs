using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

// One test for each job of the game, from the host's start.
public class JobTests
{
	[Fact]
	public void Job01_StartShowsPresenterThenMenuWithMusicThenEmailWindow()
	{
		using Play play = new Play();
		play.Do("run 1");
		Assert.True(Play.Shown("Presenter"));
		Assert.False(Play.Shown("MainMenu"));
		bool sawMenu = false;
		for (int i = 0; i < 100; i++)
		{
			play.Do("run 0.02");
			sawMenu |= Play.Shown("MainMenu");
		}
		Assert.True(sawMenu);
		Assert.True(Play.Get<AudioSource>("Music").isPlaying);
		Assert.Equal(5, Play.State);
		Assert.Contains("[gui] EMAIL", play.Output.ToString());
	}

	[Fact]
	public void Job02_EmailWindowSavesTheAddressAndReturns()
	{
		using Play play = new Play();
		play.Do("run 3", "type ana@example.org", "click Send me the statistics", "click OK", "run 0.5");
		Assert.Equal(1, Play.State);
		string[] saved = File.ReadAllLines(play.PrefsFile);
		Assert.Contains("TARITA-EMAIL=ana@example.org", saved);
		Assert.Contains("TARITA-EMAIL-SEND=0", saved);
		Assert.Contains("TARITA-EMAIL-FIRST-CHECK=1", saved);
		play.Do("key E", "run 0.5");
		Assert.Equal(4, Play.State);
		Assert.True(Play.Shown("ChangeEmail"));
		Assert.False(Play.Shown("InputEmail"));
	}

	[Fact]
	public void Job03_EscapeAsksBeforeQuitting()
	{
		using Play play = new Play(Play.Confirmed);
		play.Do("run 3", "key Escape");
		Assert.Contains("[gui] Are you sure you want to quit?", play.Output.ToString());
		Assert.True(play.Do("click No", "run 0.1", "click Yes"));
		Assert.Contains("[host] no button or toggle \"Yes\" is shown", play.Output.ToString());
		Assert.False(play.Do("key Escape", "click Yes"));
		Assert.EndsWith("quit", play.Output.ToString().Trim());
	}

	[Fact]
	public void Job04_ButtonsMoveMainControllerThroughTheMenus()
	{
		using Play play = new Play(Play.Confirmed);
		play.Do("run 3", "key Return", "run 1");
		Assert.Equal(2, Play.State);
		play.Do("tap Stage00", "run 1");
		Assert.Equal(3, Play.State);
		play.Do("tap Level02", "run 1");
		Assert.Equal(3, Play.State);
		Assert.True(Play.Shown("Level02-ButtonLock"));
		play.Do("tap LevelsBack", "run 1", "tap StagesBack", "run 1");
		Assert.Equal(1, Play.State);
		Assert.True(Play.Shown("MainMenu"));
		play.Do("tap Play", "run 1", "tap Stage00", "run 1", "tap Level01", "run 1");
		Assert.Equal(100, Play.State);
		Assert.Contains("[log] Carga Comic 4", play.Output.ToString());
	}

	[Fact]
	public void Job05_StageMenuScrollsSnapsAndLocksByStars()
	{
		using Play play = new Play(Play.Confirmed, "TARITA-GLOBAL-STARS=2", "TARITA-STAGE-02-STARS=2", "TARITA-STAGE-02-BUYED=1");
		play.Do("run 3", "tap Play", "run 1");
		Assert.False(Play.Shown("Stage01-Border"));
		Assert.True(Play.Shown("Stage01-Locked"));
		Assert.True(Play.Shown("Stage02-Border"));
		Assert.Equal("2", Play.Get<TextMesh>("Stage02-Stars").text);
		play.Do("hold RightArrow 0.1", "run 1");
		Assert.Equal(-6, Play.Find("Stages").transform.position.x, 1);
		Assert.True(Play.Get<BotonGUI>("Stage01").activo);
		Assert.False(Play.Get<BotonGUI>("Stage00").activo);
		play.Do("tap Stage01", "run 1.5");
		Assert.True(Play.Shown("Stage01-Locked"));
		Assert.False(Play.Shown("Level01"));
		play.Do("drag Stage00 Stage01", "run 1");
		Assert.Equal(0, Play.Find("Stages").transform.position.x, 1);
		Assert.True(Play.Get<BotonGUI>("Stage00").activo);
	}

	[Fact]
	public void Job06_LevelCardsShowDoneCurrentAndLocked()
	{
		using Play play = new Play(Play.Confirmed, "TARITA-STAGE-00-MAX-LEVEL=1", "TARITA-GAME-00-01-STARS=2", "TARITA-GAME-00-01-LETTERS=3");
		play.Do("run 3", "tap Play", "run 1", "tap Stage00", "run 1");
		Assert.True(Play.Shown("Level01-Star2"));
		Assert.False(Play.Shown("Level01-Star3"));
		Assert.Equal("3", Play.Get<TextMesh>("Level01-Letters").text);
		Assert.True(Play.Shown("Level02-Character"));
		Assert.False(Play.Shown("Level02-Locked"));
		Assert.True(Play.Shown("Level03-Locked"));
		Assert.False(Play.Shown("Level03-Background"));
	}

	[Fact]
	public void Job07_ComicMovesTheCameraThenStartsTheLevel()
	{
		using Play play = new Play(Play.Confirmed);
		play.Do("run 3", "tap Play", "run 1", "tap Stage00", "run 1", "tap Level01", "run 0.3", "touch 0.1");
		Assert.Equal(100, Play.State);
		float first = Play.Find("ComicCamera").transform.position.x;
		play.Do("run 1.5");
		Assert.NotEqual(first, Play.Find("ComicCamera").transform.position.x);
		play.Do("run 6");
		Assert.Equal(1001, Play.State);
		Assert.True(Play.Shown("LoadingGame"));
	}

	[Fact]
	public void Job08_LevelStartsFromTheLoadingScreenWithItsTrack()
	{
		using Play play = new Play(Play.Confirmed);
		play.Do("run 3", "tap Play", "run 1", "tap Stage00", "run 1", "tap Level01", "run 2.6", "touch 0.1", "run 0.3");
		Assert.True(Play.Shown("LoadingIcon"));
		Assert.False(Play.Shown("Continue"));
		Assert.StartsWith("loading-", Play.Get<SpriteRenderer>("LoadingPicture").sprite.name);
		play.Do("run 2", "tap Continue", "run 0.1");
		Assert.False(Play.Shown("LoadingGame"));
		string[] pieces = Engine.Objects.Where(o => o.name.StartsWith("Piece") && o.name.EndsWith("(Clone)") && o.activeInHierarchy)
			.OrderBy(o => o.transform.position.x).Select(o => o.name + "@" + o.transform.position.x).ToArray();
		Assert.Equal(5, pieces.Length);
		Assert.Equal(new[] { "PieceStart(Clone)@0", "PiecePit(Clone)@12" }, pieces.Take(2));
		Assert.Contains(pieces[2], new[] { "PieceFlat(Clone)@24", "PieceArc(Clone)@24" });
		Assert.Equal(new[] { "PieceTotem(Clone)@36", "PieceEnd(Clone)@48" }, pieces.Skip(3));
		Assert.Equal(60, Play.Find("EndCheck").transform.position.x);
	}

	[Fact]
	public void Job09_PlayerRunsJumpsLandsAndDiesInThePit()
	{
		using Play play = new Play(Play.Confirmed);
		play.ToLevel();
		GameObject player = Play.Find("Player");
		play.Do("run 1.2");
		Assert.Equal(5, player.GetComponent<Rigidbody2D>().velocity.x, 1);
		float ground = player.transform.position.y;
		play.Do("touch 0.1", "run 0.2");
		Assert.True(player.transform.position.y > ground + 1);
		play.Do("run 1");
		Assert.Equal(ground, player.transform.position.y, 1);
		play.Do("run 5");
		Assert.True(Play.Shown("LostRetry"));
		Assert.True(Play.Shown("LostMenu"));
		Assert.False(Play.Shown("Interfaz"));
		Assert.Equal(6, Play.Get<Camera>("LevelCamera").orthographicSize, 0);
		Assert.True(Play.Get<SpriteRenderer>("LostBackground").color.a > 0.5f);
	}

	[Fact]
	public void Job10_CameraFollowsAndHudStaysOnScreen()
	{
		using Play play = new Play(Play.Confirmed);
		play.ToLevel();
		Transform camera = Play.Find("LevelCamera").transform;
		float startX = camera.position.x;
		Vector3 bar = Camera.main.WorldToScreenPoint(Play.Find("LetterBar").transform.position);
		play.Do("run 2.8", "touch 0.3", "run 3");
		Assert.True(camera.position.x > startX + 15);
		Assert.InRange(camera.position.x - Play.Find("Player").transform.position.x, 3, 9);
		Assert.NotEqual(0, Play.Get<SpriteRenderer>("Background1").material.mainTextureOffset.x);
		Vector3 barNow = Camera.main.WorldToScreenPoint(Play.Find("LetterBar").transform.position);
		Assert.Equal(bar.x, barNow.x, 0);
		Assert.Equal(bar.y, barNow.y, 0);
		Assert.Matches(@"^\d\.\d{3}$", Play.Get<GUIText>("Score").text);
	}

	[Fact]
	public void Job11_PickupsScoreCountAttractFillTheBarsAndStopTheCamera()
	{
		using Play play = new Play(Play.Confirmed);
		play.ToLevel();
		play.Do("run 1.8");
		Assert.Equal("4", Play.Get<GUIText>("DiamondCount").text);
		Assert.Equal("400", Play.Get<GUIText>("Score").text);
		play.Do("run 1");
		Assert.Equal("900", Play.Get<GUIText>("Score").text);
		Assert.False(Play.Shown("BalloonString"));
		play.Do("touch 0.3", "run 1");
		Assert.True(Play.Shown("Attract"));
		Assert.True(Play.Shown("AttractAura"));
		play.Do("run 4.3");
		Assert.Equal("9", Play.Get<GUIText>("DiamondCount").text);
		Assert.True(Play.Shown("Shield"));
		Assert.Equal(new[] { "G", "A", "T" }, Play.Get<Control_Interfaz>("Interfaz").LetrasTomadas.Select(l => l.name));
		Assert.True(Play.Get<SpriteRenderer>("Totem").enabled);
		Assert.False(Camara.swStopCamara);
		play.Do("touch 0.3", "run 2");
		Assert.True(Camara.swStopCamara);
	}

	[Fact]
	public void Job12_PausePauseMenuMuteResumeAndRestart()
	{
		using Play play = new Play(Play.Confirmed);
		play.ToLevel();
		play.Do("run 1", "tap Pause", "run 0.5");
		Assert.Equal(0, Time.timeScale);
		float x = Play.Find("LevelCamera").transform.position.x;
		play.Do("tap MuteMusic", "run 0.5", "tap MuteEffects", "run 0.5");
		Assert.Equal(x, Play.Find("LevelCamera").transform.position.x);
		Assert.Equal("1", Play.Pref("BRAVONOR-GLOBAL-MUSIC"));
		Assert.Equal("1", Play.Pref("BRAVONOR-GLOBAL-EFFECT"));
		Assert.True(Play.Get<AudioSource>("LevelMusic").mute);
		Assert.True(Play.Get<AudioSource>("JumpSound").mute);
		Assert.Equal("music-off", Play.Get<SpriteRenderer>("MuteMusic").sprite.name);
		play.Do("tap Resume", "run 2");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Shown("Resume"));
		Assert.True(Play.Find("Player").transform.position.x > 10);
		play.Do("tap Pause", "run 0.5", "tap Restart", "run 1");
		Assert.Equal(1, Time.timeScale);
		Assert.InRange(Play.Find("Player").transform.position.x, 2, 6);
		Game.Start(play.PrefsFile, Game.StatsUrl);
		play.ToLevel();
		Assert.True(Play.Get<AudioSource>("LevelMusic").mute);
		play.Do("key P", "run 0.5", "tap Store", "run 0.5");
		Assert.Equal(1, Play.Find("Store").transform.localScale.x, 1);
		Assert.DoesNotContain("[error]", play.Output.ToString());
	}

	[Fact]
	public void Job13_SpellingTheWordMultipliesTheScoreAndCountsIt()
	{
		using Play play = new Play(Play.Confirmed);
		play.ToLevel();
		play.ToBoard();
		Assert.True(Play.Shown("Board"));
		Assert.Equal("letter-G", Play.Get<SpriteRenderer>("G").sprite.name);
		Assert.Equal("letter-grey-O", Play.Get<SpriteRenderer>("O").sprite.name);
		int score = int.Parse(Play.Any("Score").GetComponent<GUIText>().text.Replace(".", string.Empty));
		play.Do("tap G", "run 0.1");
		Assert.Equal(Play.Find("Slot3").transform.position, Play.Find("G").transform.position);
		play.Do("drag A Slot4", "drag T Slot5", "drag O Slot6", "tap Next", "run 4");
		Assert.Equal((score * 2).ToString(), Play.Get<GUIText>("FinalScore").text);
		Assert.Equal("1", Play.Pref("TARITA-STAGE-00-WORDS"));
		Assert.Equal("1", Play.Pref("TARITA-GAME-00-01-WORDS"));
		Assert.Equal("cat-coloured", Play.Any("Character").GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(Play.Get<AudioSource>("WordSound").isPlaying);
		Assert.True(Play.Shown("Menu"));
		Assert.DoesNotContain("[error]", play.Output.ToString());
		play.Do("tap Replay", "run 1");
		Assert.False(Play.Shown("Board"));
		Assert.InRange(Play.Find("Player").transform.position.x, 2, 6);
	}

	[Fact]
	public void Job14_StarsAreSavedAndTheStatisticsPosted()
	{
		int port;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		StringBuilder received = new StringBuilder();
		HttpListener server = StatsServer.Start(port, line => { lock (received) received.AppendLine(line); });
		try
		{
			using Play play = Play.Served("http://127.0.0.1:" + port + "/FC-Correo/Tarita_send.php", Play.Confirmed, "TARITA-EMAIL=ana@example.org", "TARITA-EMAIL-SEND=1");
			play.ToLevel();
			play.ToBoard();
			play.Spell("G", "A", "T", "O");
			Assert.Equal("2", Play.Pref("TARITA-GAME-00-01-STARS"));
			Assert.Equal("2", Play.Pref("TARITA-STAGE-00-STARS"));
			// The score is 94 % of the possible one: the third star fills that far, not past its top.
			Assert.InRange(Play.Any("StarFill3").GetComponent<SpriteRenderer>().sprite.textureRect.height, 0.94f, 1.05f);
			string output = play.Output.ToString();
			Assert.Contains("[log] Terminado", output);
			Assert.Contains("[log] Enviado", output);
			Assert.Contains("[log] Listo:recibido 00-Bosque 01-Gato: " + Play.Pref("TARITA-GAME-00-01-SCORE") + " puntos, 2 estrellas", output);
			string form = received.ToString();
			Assert.Contains("letras_tomadas = GAT_________", form);
			Assert.Contains("letras_deletreo = GATO", form);
			Assert.Contains("mail_destino = ana@example.org", form);
			Assert.True(Play.Shown("Replay"));
			play.Do("tap Menu", "run 2");
			Assert.Equal(3, Play.State);
			Assert.True(Play.Shown("Level01-Star2"));
		}
		finally
		{
			server.Stop();
		}
	}
}
