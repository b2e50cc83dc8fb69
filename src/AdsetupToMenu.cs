/*
 * Stretches the loading image over the whole screen when the object wakes, then loads the MenuNew
 * scene three seconds after start.
 */
using UnityEngine;

public class AdsetupToMenu : MonoBehaviour
{

 

    public GUITexture loadingImg;
	
	void Awake()
	{
		loadingImg.pixelInset = new Rect(0,0,Screen.width,Screen.height);
	}
	void Start ()
	{
			Invoke("LoadMenu",3f);
	
	}
	
	
	void LoadMenu()
	{Application.LoadLevel("MenuNew");
	}
	

}
