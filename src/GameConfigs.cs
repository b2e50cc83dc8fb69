/*
 * Survives scene loads as a static singleton. At start it schedules an AdMob interstitial request
 * after one second and a switch to the MenuNew scene after two, then downloads a remote XML
 * config. The XML sets whether the full-screen menu ad is used, its image URL for the orientation
 * ImageLoader reports, where a tap on it leads, and a per-game list of values separated by
 * underscores. showOurAd hands the first of those values and the image path to ImageLoader. ShowAd
 * shows an interstitial, or a Unity Ads video when none is ready. All ad paths are skipped once
 * NoAdsBuy is 1.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Xml;
using UnityEngine.Advertisements;

public class GameConfigs : MonoBehaviour
{
	
	public int gameXML_ID = 16;
	public static GameConfigs mee;
	public static bool LoadedNextScene;
	/// <summary>
	/// Becomes true only when the mpad node has need set to "true", and it is never reset.
	/// </summary>
	bool needMenuAd;
	string[] MenuAdValue;
	/// <summary>
	/// Countdown for showOurAd. When it is 0 an ad is shown and it is reset to 2, so the 1st, 4th
	/// and 7th eligible calls show the ad.
	/// </summary>
	int ourad;
	string menuAdImgPath=string.Empty;
	/// <summary>
	/// ImageLoader reads this when the menu ad is tapped. It stays empty unless the XML sets it.
	/// </summary>
	public static string menuAdClickLink=string.Empty;
	
	public string xmlPaths3 = "http://menuads.example/MenuAds/SampleStudio/MenuAdForAll_Android.xml";
	
	void Awake()
	{
		mee = this;
		
		
		
		// Keeps this object alive after LoadMenu switches scenes, so mee and the parsed values
		// stay usable.
		DontDestroyOnLoad(gameObject);
	}
	
	IEnumerator Start()
	{
		
		Invoke("RequestAdmob",1f);
		
		Invoke("LoadMenu",2f);

		
		// Created with 1 only once per install. ShowAd changes it to 2.
		if(!PlayerPrefs.HasKey("isFirstTime"))
		{
			PlayerPrefs.SetInt("isFirstTime",1);
		}
		
		WWW www = new WWW(xmlPaths3);
		yield return www;
		
		
		if(www.error == null)
		{
			xmlparseNSetData(www.text);
		}
		else
		{
			Debug.Log("Unity XMl S3 ERROR111: " + www.error);
		}
	}
	
	public XmlDocument xmlDoc;
	
	/// <summary>
	/// Expects a gameconfigs root with an mpad child and a child named g plus gameXML_ID, for
	/// example g16 by default. A missing node or attribute throws a NullReferenceException here.
	/// </summary>
	void xmlparseNSetData(string wwwtext)
	{
		Debug.Log("need menu addddd"+needMenuAd);
		
		Debug.Log ("link.. " + wwwtext);
		
		
		xmlDoc = new XmlDocument();
		// With no resolver, the parser does not fetch external resources that the document
		// references.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(wwwtext);
		XmlNode menuAdConfig = xmlDoc.SelectNodes("gameconfigs/mpad")[0];
		if(menuAdConfig.Attributes.GetNamedItem("need").Value == "true")
		{
			// Needs ImageLoader.mee, which ImageLoader sets in its Start.
			if(ImageLoader.mee.isPortraitGame)
			{
				menuAdImgPath = menuAdConfig.Attributes.GetNamedItem("portrait").Value;
			}
			else
			{
				menuAdImgPath = menuAdConfig.Attributes.GetNamedItem("landscape").Value;
			}
			needMenuAd = true;
			menuAdClickLink=menuAdConfig.Attributes.GetNamedItem("linkto").Value;
			print("menu link to "+menuAdClickLink);
		}
		print("menu link to a ");
		XmlNode gameConfigs = xmlDoc.SelectNodes("gameconfigs/g"+gameXML_ID)[0];
		// Only element 0 is used, in showOurAd. ImageLoader parses it as an int, and 1 turns the
		// ad on.
		MenuAdValue=gameConfigs.Attributes.GetNamedItem("st").Value.Split('_');
		if(!needMenuAd)
		{
			Debug.Log("Loading here");
			Invoke("LoadMenu",2f);
		}
		else
		{
		}
		
	}
	
	
	public void showOurAd()
	{
		// MenuAdValue stays null until the XML is parsed, so earlier calls do nothing and do not
		// advance the countdown.
		if(MenuAdValue!=null && Application.internetReachability != NetworkReachability.NotReachable  && PlayerPrefs.GetInt("NoAdsBuy")!=1)
		{
			if(ourad==0){
				ourad=2;
				ImageLoader.mee.loadImageForMenuAd(MenuAdValue[0],menuAdImgPath);
				
			}
			else
				ourad--;	
		}
	}
	
	public void ShowMoreGames()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
	
	void LoadMenu()
	{
		Application.LoadLevel("MenuNew");
	}
	
	#region Admob Intrestial Ads
	void RequestAdmob()
	{
		if(PlayerPrefs.GetInt("NoAdsBuy")!=1){
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
		}
	}
	
	public void ShowAd()
	{
		// The first call after install shows nothing because isFirstTime is still 1. The write
		// below makes every later call eligible.
		if(PlayerPrefs.GetInt("isFirstTime")!=1  ) {
			if( PlayerPrefs.GetInt("NoAdsBuy")!=1)
			{
				
				if(AdMobAndroid.isInterstitalReady())
				{
					AdMobAndroid.displayInterstital();
					// The next interstitial is requested two minutes after one is shown.
					Invoke("RequestAdmob",120f);
				}
				else
				{
					Advertisement.Show(null, null);
				}
			}
		}
		
		PlayerPrefs.SetInt("isFirstTime",2);
		
	}
	#endregion
	
}
