/*
 * Scatters the balls over randomly chosen spawners, one new ball every 0.25 s, skipping balls
 * already in PonerEsferas.puestas; ESFERAS records which balls were collected.
 */
using System.Collections;
using System.Collections.Generic; //Listas
using UnityEngine;

public class SpawnBalls : MonoBehaviour {

	public List <Transform> spawners = new List <Transform>();
	public List <Transform> balls = new List <Transform>();
	public static int[] ESFERAS = new int[7]; 

	// Use this for initialization
	IEnumerator Start () {
		List <int> chosenNums = new List <int>();
		int cont = 0;

		// Needs at least as many spawners as balls, or no unused index remains and the loop keeps
		// waiting.
		while (chosenNums.Count != balls.Count) {
			yield return new WaitForSeconds (0.25f);
			int num = Random.Range (0, spawners.Count);
			if (chosenNums.IndexOf (num) == -1) {
				chosenNums.Add (num);
				int esfera = balls [cont].Find ("trigger").GetComponent<DragonBalls> ().esfera;
				if(PonerEsferas.puestas[esfera] != 1){
					Instantiate(balls[cont].gameObject, spawners[num].position, Quaternion.identity);
				}
				cont++;
			}
		}
	}
}
