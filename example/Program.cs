// Plays Unity's part: builds what the game's scenes hold, runs the stand-in's frame loop, then presses the menu's buttons.
// Usage: dotnet run --project example [menu-ad config URL]
using UnityEngine;

var splash = new GameObject();
splash.AddComponent<AdsetupToMenu>().loadingImg = splash.AddComponent<GUITexture>();

var startUp = new GameObject();
var configs = startUp.AddComponent<GameConfigs>();
configs.xmlPaths3 = args.Length > 0 ? args[0] : "http://127.0.0.1:8000/MenuAdForAll_Android.xml";
var loader = startUp.AddComponent<ImageLoader>();
loader.closeBtn = new GUIStyle();
loader.closeBtn.normal.background = new Texture2D();
startUp.AddComponent<AndroidInApps>();
Engine.Run(4);

configs.ShowAd();
configs.ShowAd();
configs.showOurAd();
Engine.Run(1);
Engine.Click(Screen.width / 2, Screen.height / 2);
configs.ShowMoreGames();
