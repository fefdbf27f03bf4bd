/*
 * Drives four looping frame animations on the children "mano", "rayo", "guitarra" and "brillo"
 * from staticMenu's texture arrays, each counter advancing 60 per second. A counter past the end
 * of its array holds the last frame until it wraps: mano wraps past 90, the others past 300, so
 * that stretch acts as a pause. While the rayo frames play, the two lights named LUZ AUMENTAR
 * shrink their range.
 */
using UnityEngine;

public class rayoSanta : MonoBehaviour {
	
	/// <summary>
	/// Different start values stagger the four cycles against each other.
	/// </summary>
	private float indexRayo = 200;
	private float indexGuitarra = 193;
	private float indexBrillo = 190;
	
	private float indexMano = 60;
	

	
	void Start () {
		
	}
	
	void Update () {
		indexRayo += Time.smoothDeltaTime * 60;
	  	indexGuitarra += Time.smoothDeltaTime * 60;
		indexBrillo += Time.smoothDeltaTime * 60;
		
		indexMano += Time.smoothDeltaTime * 60;
		
		if(indexMano < staticMenu.mano.Length){			
			transform.Find("mano").transform.renderer.material.mainTexture = staticMenu.mano[(int)indexMano];			
		}else{
			transform.Find("mano").transform.renderer.material.mainTexture = staticMenu.mano[staticMenu.mano.Length -1];
			
		}
 	   
 	   
		 if(indexRayo < staticMenu.rayo.Length){
		 		
		 		// Range drops 30 per frame: 970 at frame 0, 670 at frame 10.
		 		GameObject.Find("LUZ AUMENTAR").GetComponent<Light>().range = 970-indexRayo*30;
		 		GameObject.Find("LUZ AUMENTAR2").GetComponent<Light>().range = 970-indexRayo*30;
		 	 	transform.Find("rayo").transform.renderer.material.mainTexture = staticMenu.rayo[(int)indexRayo];
		 }else{
		   		transform.Find("rayo").transform.renderer.material.mainTexture = staticMenu.rayo[staticMenu.rayo.Length -1];
		 
		  }
		   
		    	
		    if(indexGuitarra < staticMenu.guitarra.Length){
		 	 	transform.Find("guitarra").transform.renderer.material.mainTexture = staticMenu.guitarra[(int)indexGuitarra];
		 }else{
		   transform.Find("guitarra").transform.renderer.material.mainTexture = staticMenu.guitarra[staticMenu.guitarra.Length -1];  
			  
		  }
		   
		     if(indexBrillo < staticMenu.brillo.Length){
		 	 	transform.Find("brillo").transform.renderer.material.mainTexture = staticMenu.brillo[(int)indexBrillo];
		 }else{
		   transform.Find("brillo").transform.renderer.material.mainTexture = staticMenu.brillo[staticMenu.brillo.Length -1];  
			  
		  }
		   if(indexMano > 90){
		 	 indexMano = 0;
		}
		   if(indexBrillo > 300){
		 	 indexBrillo = 0;
		}
		    if(indexGuitarra > 300){
		 	 indexGuitarra = 0;
		}
		    if(indexRayo > 300){
		 	 indexRayo = 0;
		}
	}
}
