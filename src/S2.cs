/*
 * Preallocates two float tables of 600 entries; the constructor does no setup.
 */
using UnityEngine;


public partial class S2  {
	public  float[,] notas = new float[600,6];
	public  float[] largoStar = new float[600];
	public  S2(){
	
	}


}
