/*
 * Spawns 26 falling prefabs, one every 0.6 seconds, under the Fondo object, each with a random
 * start position and tilt.
 */
using UnityEngine;
using System.Collections;

public class creaRegalos : MonoBehaviour 
{



UnityEngine.Vector3[] posicion= new Vector3[26];
	// Use this for initialization
	void Start () 
	{
		for(int i=0;i<posicion.Length;i++)
		{
			posicion[i]= new Vector3(UnityEngine.Random.value*1000-500,350,-UnityEngine.Random.value*240);
			
		}
		StartCoroutine(creaRegalosCR());
	}

	private IEnumerator creaRegalosCR()
	{
		for (int i=0;i<posicion.Length;i++)
		{
			int numPrefab=i;
			// Indices 13 to 25 reuse the same 13 prefabs; for example, i=20 loads fall/fall8.
			if (i>12)numPrefab-=13;
			GameObject gift= Instantiate(Resources.Load("fall/fall"+(numPrefab+1).ToString()),posicion[i],Quaternion.identity) as GameObject;
			gift.transform.parent=GameObject.Find("Fondo").transform;
			gift.transform.rotation=Quaternion.Euler(new Vector3(0f,0f,UnityEngine.Random.value*40+25));

			yield return new WaitForSeconds(0.6f);
		}
		
	}
}
