using UnityEngine;

/// <summary>
/// Plays the hand, ray, guitar and glow sprite loops, holding each on its last frame once its
/// counter passes its array length.
/// </summary>
public class rayoSanta : MonoBehaviour {
	
	/// <summary>
	/// Staggered start counts offset the loops from each other; the ray starts at 200, so it only
	/// animates if staticMenu.rayo is longer than that.
	/// </summary>
	private float index1 = 200;
	private float index2 = 193;
	private float index3 = 190;
	
	private float index4 = 60;
	

	
	void Start () {
		
	}
	
	void Update () {
		index1 += Time.smoothDeltaTime * 60;
	  	index2 += Time.smoothDeltaTime * 60;
		index3 += Time.smoothDeltaTime * 60;
		
		index4 += Time.smoothDeltaTime * 60;
		
		if(index4 < staticMenu.mano.Length){			
			transform.Find("mano").transform.renderer.material.mainTexture = staticMenu.mano[(int)index4];			
		}else{
			transform.Find("mano").transform.renderer.material.mainTexture = staticMenu.mano[staticMenu.mano.Length -1];
			
		}
 	   
 	   
		 if(index1 < staticMenu.rayo.Length){
		 		
		 		// Light range shrinks by 30 per frame step; at index 20 it is 370, and past about
		 		// 32 it goes negative.
		 		GameObject.Find("LUZ AUMENTAR").GetComponent<Light>().range = 970-index1*30;
		 		GameObject.Find("LUZ AUMENTAR2").GetComponent<Light>().range = 970-index1*30;
		 	 	transform.Find("rayo").transform.renderer.material.mainTexture = staticMenu.rayo[(int)index1];
		 }else{
		   		transform.Find("rayo").transform.renderer.material.mainTexture = staticMenu.rayo[staticMenu.rayo.Length -1];
		 
		  }
		   
		    	
		    if(index2 < staticMenu.guitarra.Length){
		 	 	transform.Find("guitarra").transform.renderer.material.mainTexture = staticMenu.guitarra[(int)index2];
		 }else{
		   transform.Find("guitarra").transform.renderer.material.mainTexture = staticMenu.guitarra[staticMenu.guitarra.Length -1];  
			  
		  }
		   
		     if(index3 < staticMenu.brillo.Length){
		 	 	transform.Find("brillo").transform.renderer.material.mainTexture = staticMenu.brillo[(int)index3];
		 }else{
		   transform.Find("brillo").transform.renderer.material.mainTexture = staticMenu.brillo[staticMenu.brillo.Length -1];  
			  
		  }
		   // Resets run after the texture lookups, so a counter may overshoot its reset limit for
		   // one frame; the held last frame covers that.
		   if(index4 > 90){
		 	 index4 = 0;
		}
		   if(index3 > 300){
		 	 index3 = 0;
		}
		    if(index2 > 300){
		 	 index2 = 0;
		}
		    if(index1 > 300){
		 	 index1 = 0;
		}
	}
}
