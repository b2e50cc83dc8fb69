/*
 * Downloads a full-screen menu ad image and shows it as a GUITexture, with a close button that
 * OnGUI draws at the top right or top left. GameConfigs.showOurAd starts it through
 * loadImageForMenuAd, which enables the component. That call downloads only when the flag parses
 * to 1 and the URL is longer than two characters. Update tests each mouse or touch release: a tap
 * on the image outside the close button removes the ad, and opens GameConfigs.menuAdClickLink when
 * the link is longer than two characters. The close button destroys the image and disables the
 * component.
 */
using UnityEngine;
using System.Collections;

public class ImageLoader : MonoBehaviour
{
	
	public bool isPortraitGame;
	WWW www2;
	GameObject menuImg;
	public GUIStyle closeBtn;
	private bool isShowingMenuAd;

	
	public static ImageLoader mee;
	[HideInInspector]
	public AsyncOperation AsyncOperationObj;
    /// <summary>
    /// OnGUI and closeRect both read this flag, so the drawn button and the area excluded from ad
    /// taps stay on the same side.
    /// </summary>
    public bool  closeButtonIsLeftSide = false;
	Vector3 progressBarLocalScale;
	
	
	void Awake()
	{
	}
	
	public void loadImageForMenuAd(string menuAdVal,string imageToLoad)
	{
		enabled=true;
		
		int menuAdOn;
		// A value that is not a number leaves menuAdOn at 0, so no image is loaded.
		int.TryParse(menuAdVal,out menuAdOn);
		if(menuAdOn == 1 && imageToLoad!= null && imageToLoad.Length>2)
		{
			StartCoroutine(LoadImage(imageToLoad));
		}
		
	}
	
	IEnumerator LoadImage(string imageUrl)
	{
		
		
		isShowingMenuAd = true;
		
		
		www2 = new WWW (imageUrl);
		
		yield return www2;

		// A failed download creates no image, so OnGUI and taps do nothing.
		if(www2.error==null){
		
		menuImg= new GameObject();
		menuImg.AddComponent<GUITexture>();
		// Zero scale makes the GUITexture use pixelInset as absolute pixels, so the image covers
		// the whole screen. The z of 11 sets its draw order among GUI elements.
		menuImg.transform.localScale = Vector3.zero;   
        menuImg.GetComponent<GUITexture>().pixelInset = new Rect(0,0,Screen.width,Screen.height);
		menuImg.transform.position = new Vector3 (0,0,11f);
		menuImg.GetComponent<GUITexture>().texture  = www2.texture;
		}
		
		}
	
	void Start()
	{
		mee = this;
		
		if(closeBtn == null || closeBtn.normal.background == null)
		{
			Debug.LogWarning("Hello...Pls add Close button image to the CloseBtn style in ImageLoader.cs");
		}
	}
	
	void OnGUI()
	{
		if(menuImg !=null && (closeButtonIsLeftSide==false) ){
			// The button is a square one fifteenth of the screen width wide, 10 pixels from the
			// top. At a width of 1200 it spans x 1100 to 1180.
			if(GUI.Button(new Rect(Screen.width-(Screen.width/12),10,Screen.width/15,Screen.width/15),"",closeBtn))
			{
				
				closeMenuAd();
			}
		}
        if (menuImg != null && closeButtonIsLeftSide  ) {
			if(GUI.Button(new Rect(Screen.width/12,10,Screen.width/15,Screen.width/15),"",closeBtn))
			{
				
				closeMenuAd();
			}
        }
	}
	
	void closeMenuAd()
	{
		Destroy(menuImg);
		this.enabled=false;
	}
	
	/// <summary>
	/// Builds the same rect as OnGUI, in GUI coordinates where y runs down from the top.
	/// </summary>
	Rect closeRect()
	{
		return new Rect(closeButtonIsLeftSide?Screen.width/12:Screen.width-(Screen.width/12),10,Screen.width/15,Screen.width/15);
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonUp(0))
		{
			menuAdTapped(Input.mousePosition);
		}
	}
	
	
	void  menuAdTapped (Vector2 position)
	{
		Debug.Log("printing in moment control");
		if ( menuImg && menuImg.GetComponent<GUITexture>())
		{
			
			// Screen rects and mousePosition count y from the bottom, so y is flipped before the
			// closeRect test. Without the flip, a tap on the close button would also count as an
			// ad tap.
			if(menuImg.GetComponent<GUITexture>().GetScreenRect().Contains(position) && !closeRect().Contains(new Vector2(position.x,Screen.height-position.y)))
			{
				if(GameConfigs.menuAdClickLink.Length>2)
				{
					enabled=false;
					Destroy(menuImg);
					if(GameConfigs.menuAdClickLink.Contains("referrer"))
					{
						Application.OpenURL(GameConfigs.menuAdClickLink);
					}
					else
					{
						Application.OpenURL(GameConfigs.menuAdClickLink);
					}
				}
				else
				{
					// With no usable link the image is removed, but the component stays enabled.
					print("no link with menu page add.");
					Destroy(menuImg);
				}
				
				
			}
		}
	}
	
	
}
