/*
 * Handles the buttons inside the pause popup, where each instance's buttonType decides whether a
 * press returns to main_menu or resumes play. Every exit first sets timeScale back to 1 and
 * unpauses audio, undoing PopupMenuButton.PopupMenu. Escape always loads main_menu. Presses are
 * read as new touches on Android, iPhone and WP8, and as a held left mouse button elsewhere.
 */
using UnityEngine;

[System.Serializable]
public class PopupMenuButtons : MonoBehaviour
{
	public Button buttonType;
	
	private GameObject GUIPopupMenu;
	public GameObject GUIGameControls;
	
	private LevelManager levelManagerScript;
	
	public virtual void  Start()
	{
		//Tomamos el script LevelManager.cs
		levelManagerScript = GameObject.Find("LevelManager").GetComponent("LevelManager") as LevelManager;
		//Tomamos el popup
		GUIPopupMenu       = GameObject.Find("PopupMenu");
	}
	
	public virtual void  Update()
	{
	// Back-Button
	if (Input.GetKeyDown(KeyCode.Escape))
	{
	// timeScale persists across scene loads, so it is reset before LoadLevel; otherwise the main
	// menu would stay frozen.
	Time.timeScale = 1f;
	AudioListener.pause = false;
	Application.LoadLevel("main_menu");
	}
	 
	if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.WP8Player))
	{
	foreach(Touch touch in Input.touches)
	{
	if (this.guiTexture.HitTest(touch.position) && (touch.phase == TouchPhase.Began))
	{
	if (buttonType == Button.menu)
	{
	Time.timeScale = 1f;
	AudioListener.pause = false;
	Application.LoadLevel("main_menu");
	}
	
	if (buttonType == Button.moreGames)
	{
	
	}
	
	if (buttonType == Button.resume)
	{
	Time.timeScale = 1f;
	AudioListener.pause = false;
	GUIPopupMenu.SetActive(false);
	GUIGameControls.SetActive(true);
	}
	
	}
	}
	}
	else
	{
	if ((Input.GetMouseButton(0)) && (this.guiTexture.HitTest(Input.mousePosition)))
	{
	if (buttonType == Button.menu)
	{
	Time.timeScale = 1f;
	AudioListener.pause = false;
	Application.LoadLevel("main_menu");
	}
	
	if (buttonType == Button.moreGames)
	{
	
	}
	 
	if (buttonType == Button.resume)
	{
	Time.timeScale = 1f;
	AudioListener.pause = false;
	GUIPopupMenu.SetActive(false);
	GUIGameControls.SetActive(true);
	}
	}
	}
}
}
