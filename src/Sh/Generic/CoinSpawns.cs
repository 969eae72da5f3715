/*
 * Places one coin prefab at each child spawn point named in Strings.CoinSpawnNames, then destroys
 * its own object.
 */
using UnityEngine;
using Jaltetec.Game;

namespace Sh.Generic
{
public class CoinSpawns : MonoBehaviour {
	[SerializeField] private GameObject CoinPrefab;
	
	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < Strings.CoinSpawnNames.Length; i++) 
		{
			Transform SpawnPoint = transform.Find(Strings.CoinSpawnNames[i]).transform;
			GameObject mycoin =  Instantiate (CoinPrefab);
			mycoin.transform.position = SpawnPoint.position;
		}
		Destroy(this.gameObject);
	}
}
}
