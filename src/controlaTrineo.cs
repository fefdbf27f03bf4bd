/*
 * Cycles an animation through clips l1 to l4, starting at l1 because index begins at 0. Whenever
 * the current clip stops, it advances index, wrapping from 3 back to 0, then plays a sound chosen
 * by the new index, resets the humo index on the object named after the clip, and plays that clip.
 */
using UnityEngine;

//index 0 = choque; 1 = choque; 2 = idle; 3 = choque
//estados idle 
public class controlaTrineo : MonoBehaviour
{
	int index;
	string[] loops = new string[4];
	// Use this for initialization
	void Start ()
	{
		loops[0]="l1";
		loops[1]="l2";
		loops[2]="l3";
		loops[3]="l4";
		transform.animation.Play(loops [index]);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!transform.animation.isPlaying)
		{
			index++;
			if(index>3)
			{
				index=0;
			}
			switch(index)
			{
			case 0:
				GameObject.Find("Object009").GetComponent<AudioSource>().Play();
				break;
			case 1:
				GameObject.Find("Object006").GetComponent<AudioSource>().Play();
				break;
			case 2:
				GameObject.Find("Object009").GetComponent<AudioSource>().Play();
				break;
			case 3:
				GameObject.Find("Object008").GetComponent<AudioSource>().Play();
				break;
			}
			GameObject.Find(loops[index]).GetComponent<humo>().index=0;
			transform.animation.Play(loops[index]);
		}
	}
}
