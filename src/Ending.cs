/*
 * Plays the ending movie and its audio, then returns to the main menu. Update restarts the movie
 * looping and shows the Final object once the movie first stops. When the audio ends or an escape
 * or pause input arrives, Update runs goMenu, which hides everything, waits 0.5 s and loads
 * mainMenu.
 */
using UnityEngine;
using System.Collections;

public class Ending : MonoBehaviour {

	MovieTexture texturaEnding;

	// Use this for initialization
	void Start () {
		texturaEnding = GameObject.Find("Ending").renderer.material.mainTexture as MovieTexture;
		texturaEnding.Play ();
		GameObject.Find("Ending").GetComponent<AudioSource>().Play();
		GameObject.Find("Ending").transform.renderer.enabled=true;
		
	}


	
	// Update is called once per frame
	void Update () {
	
		if(!texturaEnding.isPlaying)
		{
			texturaEnding.Play ();
			texturaEnding.loop=true;
			GameObject.Find("Final").transform.renderer.enabled=true;
		}
		if(!GameObject.Find("Ending").GetComponent<AudioSource>().isPlaying || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(staticMenu.rpause) || staticMenu.getjoyDown(staticMenu.jrpause))
			{
				StartCoroutine(goMenu());
			}	
	}

	private IEnumerator goMenu()
	{
		GameObject.Find("Ending").transform.GetComponent<AudioSource>().Stop();
		GameObject.Find("Ending").transform.renderer.enabled=false;
		GameObject.Find("Final").transform.renderer.enabled=false;
		texturaEnding.Stop ();
		GameObject.Find("sr").transform.localPosition= new Vector3(0,0,25);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("mainMenu");
	}
}
