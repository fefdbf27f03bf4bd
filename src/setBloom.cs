/*
 * Applies the staticMenu.bloom setting to this object's BloomAndLensFlares and GlowEffect: "off"
 * disables both, "low" enables them with one blur iteration, and "high" with three. Each component
 * has its own try, so a missing one does not stop the other; any other setting value changes
 * nothing.
 */
using UnityEngine;

public class setBloom : MonoBehaviour {
	
	void Start () {
		SetBloom();
		// After SetBloom, BloomAndLensFlares is disabled again at start, so for "low" and "high"
		// only the glow stays on.
		try{
		transform.GetComponent<BloomAndLensFlares>().enabled = false;
		}catch(System.Exception){
		
		}	
		
	}
	
	public void SetBloom(){	
		if(staticMenu.bloom == "off"){
		try{
			transform.GetComponent<BloomAndLensFlares>().enabled = false;
			}catch(System.Exception){
		
		}
		try{
			transform.GetComponent<GlowEffect>().enabled = false;
		}catch(System.Exception){
		
		}
		
		}else if(staticMenu.bloom == "low"){
			try{
				transform.GetComponent<BloomAndLensFlares>().enabled = true;	
				transform.GetComponent<BloomAndLensFlares>().bloomBlurIterations = 1;
			}catch(System.Exception){
			
			}
			try{
				transform.GetComponent<GlowEffect>().enabled = true;	
			transform.GetComponent<GlowEffect>().blurIterations = 1;
			}catch(System.Exception){
			
			}
		
			}else if(staticMenu.bloom == "high"){
				try{
				transform.GetComponent<BloomAndLensFlares>().bloomBlurIterations =3;
				transform.GetComponent<BloomAndLensFlares>().enabled = true;	
				}catch(System.Exception){
				
				}
				try{
				transform.GetComponent<GlowEffect>().enabled = true;	
				transform.GetComponent<GlowEffect>().blurIterations =3;
				}catch(System.Exception){
				
				}
						
					}
	}
}
