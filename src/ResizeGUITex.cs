/*
 * Scales a GUITexture's pixel inset, and a GUIText's offset and font size if one is present, from
 * a 1024×768 layout to the current screen size once, on Awake. Width values scale by Screen.width
 * / 1024 and height values by Screen.height / 768.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeGUITex : MonoBehaviour {
	public int x1;
	public int y1;
	
	void Awake () {
		GUI.depth=0;	// To view certain textures in front of others

		// The object named CarAccelerator is also shifted left by three quarters of the screen
		// width: at 1024 wide, an inset x of 900 becomes 900 - 768 = 132.
		if (gameObject.name=="CarAccelerator")	{
			GetComponent<GUITexture>().pixelInset=new Rect(Mathf.RoundToInt(GetComponent<GUITexture>().pixelInset.x*Screen.width/1024.0f-0.75f*Screen.width),
				Mathf.RoundToInt(GetComponent<GUITexture>().pixelInset.y*Screen.height/768.0f),
				Mathf.RoundToInt(GetComponent<GUITexture>().pixelInset.width*Screen.width/1024.0f),
				Mathf.RoundToInt(GetComponent<GUITexture>().pixelInset.height*Screen.height/768.0f));
			if (GetComponent<GUIText>())
			{
				GetComponent<GUIText>().pixelOffset=new Vector2(Mathf.RoundToInt(GetComponent<GUIText>().pixelOffset.x*Screen.width/1024.0f),
				                                              Mathf.RoundToInt(GetComponent<GUIText>().pixelOffset.y*Screen.height/768.0f));
				// Font size follows the width ratio only, so at 2048 wide a size 20 becomes 40.
				GetComponent<GUIText>().fontSize=Mathf.RoundToInt(GetComponent<GUIText>().fontSize*Screen.width/1024.0f);
			}
		}
		else
		{
			// For example, on a 2048×1536 screen an inset of x 100, width 50 becomes x 200, width
			// 100.
			GetComponent<GUITexture>().pixelInset=new Rect(Mathf.RoundToInt(GetComponent<GUITexture>().pixelInset.x*Screen.width/1024.0f),
				Mathf.RoundToInt(GetComponent<GUITexture>().pixelInset.y*Screen.height/768.0f),
				Mathf.RoundToInt(GetComponent<GUITexture>().pixelInset.width*Screen.width/1024.0f),
				Mathf.RoundToInt(GetComponent<GUITexture>().pixelInset.height*Screen.height/768.0f));
			if (GetComponent<GUIText>())
			{
				GetComponent<GUIText>().pixelOffset=new Vector2(Mathf.RoundToInt(GetComponent<GUIText>().pixelOffset.x*Screen.width/1024.0f),
				                                              Mathf.RoundToInt(GetComponent<GUIText>().pixelOffset.y*Screen.height/768.0f));
				GetComponent<GUIText>().fontSize=Mathf.RoundToInt(GetComponent<GUIText>().fontSize*Screen.width/1024.0f);
			}
		}
}
}
