/*
 * Animates a gift: the material cycles through the staticMenu.regalo textures, the parent moves
 * each frame along the heading given by its z rotation at a random speed and wraps back on screen,
 * and the child "caja" spins about y.
 */
using UnityEngine;

public class fueguitoRegalo : MonoBehaviour {
	
	private float index;
	private float dx;
	private float dy;
	private float speed;
	
	void Start () {
		// Speed in units per second, random in the range 200 to 300.
		speed = Random.value * 100f + 200f;
	}
	
	void Update () {
		transform.renderer.material.mainTexture = staticMenu.regalo[(int)index];
		 // Advances by frames at a 60 fps reference, so a slow frame can skip several
		 // images; staticMenu.regalo needs at least 31 entries.
		 index += Time.smoothDeltaTime * 60;
		 if(index >30){
			 index=0;
		 }
		 
		 // 0.017453292 converts degrees to radians; z = 0 moves the parent straight down (dy is
		 // subtracted), z = 90 moves it right.
		 dx = Time.deltaTime * speed * Mathf.Sin(transform.parent.eulerAngles.z*0.017453292f); 
		  dy = Time.deltaTime * speed * Mathf.Cos(transform.parent.eulerAngles.z*0.017453292f); 
		  
		  transform.parent.position= new Vector3(transform.parent.position.x + dx, transform.parent.position.y - dy, transform.parent.position.z);
		  // Falling below y -327 puts it back at y 350; passing x 500 puts it back at x -500.
		  if(transform.parent.position.y < -327){
		 	transform.parent.position= new Vector3(transform.parent.position.x, 350, transform.parent.position.z);
		 }
		 if(transform.parent.position.x > 500){
		 	transform.parent.position= new Vector3(-500, transform.parent.position.y, transform.parent.position.z);
		 }
		transform.parent.Find("caja").rotation = Quaternion.Euler(transform.parent.Find("caja").eulerAngles.x, transform.parent.Find("caja").eulerAngles.y + 5*Time.smoothDeltaTime * 60, transform.parent.Find("caja").eulerAngles.z);
	}
}
