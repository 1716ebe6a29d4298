/*
 * Pauses the game and opens a popup menu when its GUI texture is pressed or the Escape/back key
 * goes down. Update dims the texture every frame and raises its alpha briefly on a press.
 * PopupMenu then freezes time, pauses audio and swaps the game controls for the popup. Touch input
 * is read on Android, iPhone and WP8 players, and mouse input everywhere else.
 */
using UnityEngine;

[System.Serializable]
public class PopupMenuButton : MonoBehaviour
{
	public GameObject GUIPopupMenu;
	
	private GameObject  GUIGameControls;
	
	private LevelManager levelManagerScript;
	
	/// <summary>
	/// GUIGameControls must be found here before PopupMenu runs, because PopupMenu deactivates it.
	/// </summary>
	public virtual void  Start()
	{
		//Tomamos el script LevelManager.cs
		levelManagerScript = GameObject.Find("LevelManager").GetComponent("LevelManager") as LevelManager;
		//Tomamos el controll
		GUIGameControls    = GameObject.Find("GUIElements/GameControls");
	}
	
	public virtual void  Update()
	{
		//Cambiamos el color
		float alpha = 0.2f;
		// Alpha goes back to 0.2 every frame, so the 0.35 set on a press lasts only until the next
		// Update.
		Color c = this.guiTexture.color;
		
		c.a = alpha;
		this.guiTexture.color = c;
		
		if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.WP8Player))
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Color Z = this.guiTexture.color;
				
				Z.a = 0.35f;
				this.guiTexture.color = Z;
				PopupMenu();
			}
			
		foreach(Touch touch in Input.touches)
		{
			if (this.guiTexture.HitTest(touch.position) || (Input.GetKeyDown(KeyCode.Escape)))
			{
				Color D = this.guiTexture.color;
				
				D.a = 0.35f;
				this.guiTexture.color = D;
				PopupMenu();
			}
			}
		}
		else
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
			Color C = this.guiTexture.color;
				
			C.a = 0.35f;
			this.guiTexture.color = C;
			PopupMenu();
			}
			
		// GetMouseButton stays true for every frame the button is held, so PopupMenu runs again
		// each frame while the press stays over the texture.
		if ((Input.GetMouseButton(0)) && (this.guiTexture.HitTest(Input.mousePosition)))
		{
			Color R = this.guiTexture.color;
			
			R.a = 0.35f;
			this.guiTexture.color = R;
			PopupMenu();
			}
		}
	}
	
	public virtual void  PopupMenu()
	{
		// A timeScale of 0 stops scaled time and physics; PopupMenuButtons sets it back to 1 on
		// resume or menu.
		Time.timeScale = 0f;
		AudioListener.pause = true;
		GUIGameControls.SetActive(false);
		GUIPopupMenu.SetActive(true);
	}
}
