/*
 * Runs a timed intro: after 5 seconds the intro renderer is hidden and the video shown; 3 seconds
 * later the video is hidden, "sr" moves to z 25, and mainMenu loads half a second after that.
 */
using UnityEngine;
using System.Collections;

public class playMovie : MonoBehaviour
{
	private MovieTexture videoTexture;
	private MovieTexture introTexture;
	private float contador = 0;
	private int secuencia = 0;
	// Use this for initialization
	void Start ()
	{
		secuencia = 0;
		GameObject.Find("intro").renderer.enabled = true;
    	GameObject.Find("video").renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		contador += Time.deltaTime;
		if(secuencia == 0 && contador > 5){
			secuencia = 1;
			// Reset so the 3-second wait is timed from the switch to the video.
			contador = 0;
			StartCoroutine(goMenu());
			
		}else if(secuencia == 1 && contador > 3){
			secuencia = 2;
			StartCoroutine(goMenu());
		}
	}
	IEnumerator goMenu() {
		if(secuencia == 2){		
				
			GameObject.Find("video").renderer.enabled = false;
			GameObject.Find("sr").transform.localPosition = new Vector3(0,0,25);
			yield return new WaitForSeconds(.5f);
			Application.LoadLevel("mainMenu");
			
		}else if(secuencia == 1){
			GameObject.Find("intro").renderer.enabled = false;
			
		    GameObject.Find("video").renderer.enabled = true;
		}
		
	}
}
