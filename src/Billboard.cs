using UnityEngine;


/// <summary>
/// Turns this object to face the background camera every frame.
/// </summary>
public class Billboard : MonoBehaviour {


	// Update is called once per frame
	void Update () {
		transform.LookAt(GameObject.Find("CamaraBackground").transform);
	}
}
