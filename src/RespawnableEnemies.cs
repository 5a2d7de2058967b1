/*
 * Each RespawnEnemy call waits three seconds, then activates the next enemy and its GUI object in
 * array order. Once respawnCount reaches the length of respawnEnemies, further calls do nothing.
 */
using UnityEngine;

public class RespawnableEnemies : MonoBehaviour {
	private int respawnCount;
	public GameObject[] respawnEnemies,respawnEnemiesGui;
	// Use this for initialization
	void Start () {
	respawnCount=0;
	}
	
	public void RespawnEnemy ()
	{
	Invoke("CallNewEnemy",3);
	}
	
	void CallNewEnemy()
	{
		if(respawnCount<respawnEnemies.Length)
		{
		respawnEnemies[respawnCount].SetActive(true);
		respawnEnemiesGui[respawnCount].SetActive(true);
		respawnCount++;
		}
	}
}
