using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	// Job 1: Boot shows the splash art for the screen's aspect, downloads every table and opens "Main".
	[Fact]
	public void BootDownloadsTheDataAndOpensTheGame()
	{
		Player.Reset();
		Player.SetScreen(540, 960);
		Scenes.Register(Run.NewSave());
		Application.LoadLevel("Boot");
		Player.Frame();
		Assert.True(Splash.instance._9_16.activeSelf && !Splash.instance._2_3.activeSelf && !Splash.instance._3_4.activeSelf);
		Run.Start();
		Assert.NotNull(Example.comp);
		Assert.Contains("Toast: Welcome", Run.log.ToString());
		foreach (string name in DataDownload.tableNames)
			Assert.Equal(File.ReadAllText(Path.Combine(Scenes.DataFolder(), name + ".txt")), Data.instance.GetText(name));
		Assert.Equal("1.0", Data.instance.GetVersion());
		Run.NoErrors();
	}

	// A table that does not arrive is reported, and Boot still goes on to "Main".
	[Fact]
	public void AMissingTableIsReportedAndBootGoesOn()
	{
		Player.Reset();
		Player.Log = Run.log = new StringWriter();
		bool main = false;
		Player.RegisterScene("Main", delegate { main = true; });
		new GameObject("Data").AddComponent<Data>();
		DataDownload download = new GameObject("DataDownload").AddComponent<DataDownload>();
		download.testAddress = download.liveAddress = "file:///nowhere/";
		new GameObject("Boot").AddComponent<Boot>();
		Player.RunSeconds(1f);
		Assert.True(main);
		Assert.Contains("DataDownload: file:///nowhere/config.txt failed", Run.log.ToString());
	}

	// Job 2 and 4: the tables are read as Example reads them; the main menu shows their texts, the map the HUD.
	[Fact]
	public void MainMenuShowsTheTextsOfTheData()
	{
		Run.Start();
		string screen = Run.Screen();
		Assert.Contains("mainmenulabel \"" + DataText("worldsbiggestMess") + "\"", screen);
		Assert.Contains("mainmenulabel2 \"" + DataText("wbadMess") + "\"", screen);
		Run.Tap("mainmenubutton");
		Assert.Equal(PlayerProgress.GetTokens().ToString(), "" + NuiText(Run.Screen(), "tokensText"));
		Run.NoErrors();
	}

	// The text table read again starts afresh, and an empty cell keeps the later languages in their columns.
	[Fact]
	public void TextTableReadAgainKeepsEachLanguagesColumn()
	{
		Run.Start();
		string text = Data.instance.GetText("WBCW_Text");
		Dravevia.TextHandler.SetUpTextFile(text, "ENGLISH");
		Assert.Equal(DataText("okMess"), Dravevia.TextHandler.GetString("okMess"));
		Dravevia.TextHandler.SetUpTextFile("langageheadingsMess\tENGLISH\tFRENCH\t1\nokMess\t\tD'accord\nyesMess\tYes\tOui\n", "FRENCH");
		Assert.Equal("D'accord", Dravevia.TextHandler.GetString("okMess"));
		Assert.Equal("Oui", Dravevia.TextHandler.GetString("yesMess"));
		Dravevia.TextHandler.SetUpTextFile(text, "ENGLISH");
	}

	// The text of id as data/WBCW_Text.txt holds it.
	static string DataText(string id)
	{
		foreach (string line in File.ReadAllLines(Path.Combine(Scenes.DataFolder(), "WBCW_Text.txt")))
			if (line.StartsWith(id + "\t"))
				return line.Split('\t')[1];
		return null;
	}

	static string NuiText(string screen, string name)
	{
		foreach (string line in screen.Split('\n'))
			if (line.StartsWith(name + " \""))
				return line.Substring(name.Length + 2).TrimEnd('"');
		return null;
	}

	// Job 3: coins and tokens come back after a restart from the same save folder.
	[Fact]
	public void ProgressComesBackAfterARestart()
	{
		string save = Run.Start();
		PlayerProgress.SetCoins(321);
		PlayerProgress.SetTokens(7);
		Player.RunFrames(2);
		Scenes.Quit();
		PlayerProgress.SetCoins(0);
		PlayerProgress.SetTokens(0);
		Run.Start(save);
		Assert.Equal(321, PlayerProgress.GetCoins());
		Assert.Equal(7, PlayerProgress.GetTokens());
	}
}
