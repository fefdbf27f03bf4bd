using UnityEngine;

public class posicionaPanelLeft : MonoBehaviour {
	
	void Update () {
		//4: 3.  
	     //16/9= 1.7777778
		//16/10=1.6
		//21/9= 2.33333
		float aspectRatio = ((float)Screen.width)/(float)Screen.height;
		
		float aspectB = 20.072288338690268223577414044113f;
		float xB = -1003.6f;
		
		float aspectA = 5.0f/4.0f; //1.25
		float xA = -125.0f/2.0f;
		
		// Linear map of aspect ratio to panel x through (1.25, -62.5) and (aspectB, xB); at 16/9 x
		// is about -35.5.
		float x = (  xA - xB) / (aspectA- aspectB) * (aspectRatio - aspectB) + xB;		
		
		
		transform.localPosition = new Vector3(x,transform.localPosition.y, transform.localPosition.z);
	}
}
