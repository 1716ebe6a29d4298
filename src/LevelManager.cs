using UnityEngine;

/// <summary>
/// Ends the level: GameOver stops the game once and shows its message on screen.
/// </summary>
[System.Serializable]
public class LevelManager : MonoBehaviour
{
	public static bool gameEnded;
	
	private string message;
	
	public virtual void Start()
	{
		// gameEnded is static and outlives the scene, so a level loaded again must end again.
		gameEnded = false;
	}
	
	public virtual void GameOver(string text)
	{
		gameEnded = true;
		message = text;
	}
	
	public virtual void OnGUI()
	{
		if (gameEnded)
		{
			GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 25, 200, 50), message);
		}
	}
}
