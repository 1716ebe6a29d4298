/*
 * Plays a crash sound and ends the game when this body hits anything not named Ground, Subida,
 * Truck or Acoplado, but only while LevelManager.gameEnded is false.
 */
using UnityEngine;

[System.Serializable]
public class Trailer : MonoBehaviour
{
	private LevelManager levelManager;
	public AudioClip CrashSound;
	
	public virtual void  Start()
    {
    	levelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent(typeof(LevelManager)) as LevelManager;
    }
	
    public virtual void OnCollisionEnter ( Collision collision  )
    {
	     if((collision.collider.name != "Ground") && (collision.collider.name != "Subida") && (collision.collider.name != "Truck") && (collision.collider.name != "Acoplado") && (!LevelManager.gameEnded))
		 {
		audio.PlayOneShot(CrashSound);
		levelManager.GameOver("Oh no, you have crashed!");  
		}
	}
}
