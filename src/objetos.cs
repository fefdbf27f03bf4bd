/*
 * Plain data holder with two integer properties and one boolean flag.
 */
using UnityEngine;

public class objetos{

	public objetos(){
	}
	
	public int index {get; set;}
	public bool porHumano {get; set;}
	public int index2 {get; set;}
	
}
