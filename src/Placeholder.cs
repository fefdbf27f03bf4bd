/*
 * Empty class with only a parameterless constructor and no state.
 */
using UnityEngine;

class Placeholder {

	public Placeholder(){
	}
	
}
