using UnityEngine;

/// <summary>
/// Opens the promo page in the system browser when this object's collider is clicked.
/// </summary>
public class clickPropaganda4 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown() {
		Application.OpenURL("http://www.promo.example/");
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
