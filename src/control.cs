using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it adds no logic to the object.
/// </summary>
public class control : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
