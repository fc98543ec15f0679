// The Unity player's part: the Boot and Main scenes as the editor would have laid them out.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// These names become silent clips for Sfx, in this order. Clips makes one AudioClip per name.
	/// </summary>
	static readonly string[] sounds = { "Notification", "backbutton", "fanfare1", "fanfare2", "fanfare3", "nut_pickup1",
		"nut_pickup2", "nut_pickup3", "questprogress", "select", "selectletter", "whoosh", "xbutton", "zoom" };

	// The data folder of this checkout as it is now: data/ beside the nearest Game.sln above the program or the working folder.
	public static string DataFolder()
	{
		// The program's own folder is searched before the working folder. Each search walks up
		// through parent folders and stops at the root, where Parent is null. For example, a build
		// under repo/host/bin/Debug finds repo/Game.sln and returns repo/data.
		foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Game.sln")))
					return Path.Combine(d.FullName, "data");
		// Neither walk found Game.sln. Register calls this before registering any scene, so no
		// scene gets registered.
		throw new DirectoryNotFoundException("Game.sln not found");
	}

	// Registers both scenes; save data goes to saveFolder.
	public static void Register(string saveFolder)
	{
		Directory.CreateDirectory(saveFolder);
		Player.SetDataPath(saveFolder);
		string address = new Uri(DataFolder() + Path.DirectorySeparatorChar).AbsoluteUri;
		// Boot needs the address, so a delegate captures it. Main takes no argument and is passed
		// as the method itself.
		Player.RegisterScene("Boot", delegate { BuildBoot(address); });
		Player.RegisterScene("Main", BuildMain);
	}

	// As the player quits, it writes the preferences to disk.
	public static void Quit()
	{
		PlayerPrefs.Save();
	}

	static T Add<T>(string name) where T : Component
	{
		// Each call makes a new GameObject with the given name, holding one component of type T.
		// The component is returned, and its object is reached through gameObject.
		return new GameObject(name).AddComponent<T>();
	}

	static void BuildBoot(string address)
	{
		Add<Boot>("Boot");
		Splash splash = Add<Splash>("Splash");
		splash._2_3 = Art("Splash_2_3", splash);
		splash._3_4 = Art("Splash_3_4", splash);
		splash._9_16 = Art("Splash_9_16", splash);
		DataDownload download = Add<DataDownload>("DataDownload");
		// Both addresses point at the same local data folder, so BeginDownload reads the same
		// files whether it is asked for live or test.
		download.liveAddress = address;
		download.testAddress = address;
		Add<Data>("Data");
	}

	static GameObject Art(string name, Component parent)
	{
		GameObject g = new GameObject(name);
		// The art objects become children of Splash, so they sit under it in the hierarchy.
		g.transform.parent = parent.transform;
		return g;
	}

	static void BuildMain()
	{
		// Managers of the outside services.
		Add<SocialGamingManager>("SocialGamingManager");
		Add<TJManager>("TJManager");
		Add<VGLManager>("VGLManager");
		Add<Common.UAdsManager>("UAdsManager");
		Add<FAAManager>("FAAManager");
		Add<CBManager>("CBManager");
		Add<IAPManager>("IAPManager");
		Add<AMAManager>("AMAManager");
		Add<Common.FBAN>("FBAN");
		Add<Common.HS>("HS");
		Add<Common.AF>("AF");

		// Cameras of a 2:3 portrait screen.
		Camera referenceCamera = Add<Camera>("Main Camera");
		// Half the screen height in pixels makes one world unit equal one pixel. A 960-pixel-high
		// screen gives 480.
		referenceCamera.orthographicSize = Screen.height / 2f;
		Camera pcam = Add<Camera>("Popup Camera");
		pcam.orthographicSize = Screen.height / 2f;
		// This camera is kept as a GameObject rather than a Camera because gridFontRenderer's
		// renderingCamera is set to the object itself below.
		GameObject gridCamera = new GameObject("Grid Camera");
		gridCamera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;

		// Script execution order: these start before Example, Grid after it.
		Add<TextDataCreator>("TextDataCreator");
		Add<Quests>("Quests");
		Example example = Add<Example>("Example");
		example.referenceCamera = referenceCamera;
		example.pcam = pcam;
		example.fontRenderer = Renderer("fontRenderer");
		example.mainBlendRenderer = Renderer("mainBlendRenderer");
		example.mainSolidRenderer = Renderer("mainSolidRenderer");
		example.gridBlendRenderer = Renderer("gridBlendRenderer");
		example.gridFontRenderer = Renderer("gridFontRenderer");
		// Only the grid font renderer is pointed at the grid camera here. The other renderers are
		// left as NuiControlRenderer creates them.
		example.gridFontRenderer.renderingCamera = gridCamera;
		example.fadeBlendRenderer = Renderer("fadeBlendRenderer");
		example.popupBlendRenderer = Renderer("popupBlendRenderer");
		example.popupFontRenderer = Renderer("popupFontRenderer");
		example.popupTrophyRenderer = Renderer("popupTrophyRenderer");
		example.backgroundSolidRenderer = Renderer("backgroundSolidRenderer");
		Add<Grid>("Grid");
		Add<Main>("Main");
		Add<FrontEnd>("FrontEnd");
		Add<Titles>("Titles");
		Add<Info>("Info");
		Add<Popup>("Popup");
		Add<Popup2>("Popup2");
		Add<Achievements>("Achievements");
		Add<Exchange>("Exchange");
		Add<GoogleIAPHelper>("GoogleIAPHelper");
		Add<Tutorials>("Tutorials");
		Add<Touch_gestures>("Touch_gestures");

		SpriteExample sprites = Add<SpriteExample>("SpriteExample");
		sprites.fontSheetAsset = new FontSheetAsset();
		sprites.spriteToClone = Sprite("spriteToClone", sprites);
		sprites.MainAtlasSpriteToClone = Sprite("MainAtlasSpriteToClone", sprites);

		Sfx sfx = Add<Sfx>("Sfx");
		// Sfx and Music each get their own AudioSource on their own object. The clip list is
		// assigned after the source is added.
		sfx.gameObject.AddComponent<AudioSource>();
		sfx.clips = Clips(sounds);
		Music music = Add<Music>("Music");
		music.gameObject.AddComponent<AudioSource>();
		music.clips = Clips("music1", "music2");

		Add<RateThisApp>("RateThisApp");
		Add<LocalNotifications>("LocalNotifications");
		Add<InterstitialCascade>("InterstitialCascade");
		Add<VideoAdCascade>("VideoAdCascade");
		Add<ChartBoostAssistant>("ChartBoostAssistant");
		BannerAds banners = Add<BannerAds>("BannerAds");
		// The fields BannerAds, Twitter and TapjoyAssistant read from the scene get new default
		// objects here.
		banners.android = new BannerAds.Settings();
		Add<FacebookWBCW>("FacebookWBCW");
		Twitter twitter = Add<Twitter>("Twitter");
		twitter.twitterConfig = new Twitter.Config();
		TapjoyAssistant tapjoy = Add<TapjoyAssistant>("TapjoyAssistant");
		// The list exists before the two AddPlacement calls that follow it.
		tapjoy.placements = new List<TapjoyAssistant.Placement>();
		tapjoy.AddPlacement("offerwall");
		tapjoy.AddPlacement("MainMenuAfterBootup");
		Add<AndroidQuit>("AndroidQuit");
		Add<NativeMessageHandler>("NativeMessageHandler");
	}

	static NuiControlRenderer Renderer(string name)
	{
		return Add<NuiControlRenderer>(name);
	}

	// A prototype sprite under a parent, as the scene holds it.
	static SuSprite Sprite(string name, Component parent)
	{
		// The sprite is built like Art's objects, but the object carries a SuSprite component,
		// which is returned.
		SuSprite s = Add<SuSprite>(name);
		s.transform.parent = parent.transform;
		return s;
	}

	// Missing art: a silent clip for each name.
	static ObjectListAsset Clips(params string[] names)
	{
		ObjectListAsset list = new ObjectListAsset();
		// The cast makes ConvertAll produce UnityEngine.Object, the element type of objects. Each
		// clip carries only its name.
		list.objects = Array.ConvertAll(names, n => (UnityEngine.Object)new AudioClip { name = n });
		return list;
	}
}
