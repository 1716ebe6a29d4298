/*
 * Waits time seconds after Start and then loads sceneName; WaitForSeconds uses scaled time, so a
 * timeScale of 0 stalls the load.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SceneLoad : MonoBehaviour
{
	public int time;
	public string sceneName;
	
	public virtual void  Start()
	{
		StartCoroutine_Auto(LoadScene(sceneName, time));
	}
	
	public virtual IEnumerator LoadScene(string sceneName, int time)
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel(sceneName);
	}
}
