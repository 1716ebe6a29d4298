using UnityEngine;

/// <summary>
/// The truck's hitch: enganchado turns true when its trigger meets the trailer's collider "Acoplado".
/// </summary>
[System.Serializable]
public class EngancheCamion : MonoBehaviour
{
	public bool enganchado = false;
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.name == "Acoplado")
		{
			enganchado = true;
		}
	}
}
