/*
 * Holds each background piece's X rotation in degrees, which ControlaBackground advances and
 * applies.
 */
using UnityEngine;

public class VariablesPartes : MonoBehaviour {
	public float rotate=0;
}
