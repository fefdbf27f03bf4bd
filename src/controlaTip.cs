/*
 * Shows staticMenu.tips[staticMenu.tip] in the child msg TextMesh; setear can reapply it later.
 */
using UnityEngine;

public class controlaTip : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		setear();
	}
	
	public void setear() {
		transform.Find("msg").GetComponent<TextMesh>().text = staticMenu.tips[staticMenu.tip];
	}
	
}
