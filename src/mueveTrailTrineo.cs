using UnityEngine;

/// <summary>
/// Loops the sled trail texture through staticMenu.tTrineo frames.
/// </summary>
public class mueveTrailTrineo : MonoBehaviour {
	float index=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.renderer.material.mainTexture=staticMenu.tTrineo[(int)index];

		// Advances frames at about 60 per second; at 30 fps each step adds 2.
		index+=Time.deltaTime*60;
		if (index>=staticMenu.tTrineo.Length) {
			index=0;
		}
		
	}
}
