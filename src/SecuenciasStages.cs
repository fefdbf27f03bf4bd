/*
 * Holds the order of pieces for a stage's scrolling background. Each secuenciaS method clears the
 * 600-slot array, sets folder to the stage's resource folder and fills the first slots with part
 * names. ControlaBackground loads folder/name for each new piece and wraps to slot 0 at the first
 * null, so the filled prefix loops.
 */
using UnityEngine;

public class SecuenciasStages {
	
	//puntero a carpeta
	public string folder;
	
	//se necesita array para la secuencia
	public string[] secuencia = new string[600];
	
	/// <summary>
	/// Nulling every slot first makes the first unfilled slot the end marker, so names left from an
	/// earlier stage cannot extend the loop.
	/// </summary>
	void dejaNull()
	{
		for(int i=0;i<600;i++)
		{
			secuencia[i] = null;
		}
	}
	
	public void secuenciaS1()
	{
		dejaNull();
		folder = "stage1";
		
		secuencia[0] = "part1";
		secuencia[1] = "part2";
		secuencia[2] = "part3";
		secuencia[3] = "part1";
		secuencia[4] = "part2";
		secuencia[5] = "part3";

	}
	
	public void secuenciaS2()
	{
		dejaNull();
		folder = "stage2";

		secuencia[0] = "part1";
		secuencia[1] = "part2";
		secuencia[2] = "part3";
		secuencia[3] = "part1";
		secuencia[4] = "part2";
		secuencia[5] = "part3";

	}
	
	public void secuenciaS3()
	{
		dejaNull();
		folder = "stage3";
		secuencia[0] = "part1";
		secuencia[1] = "part2";
		secuencia[2] = "part3";
		// Stage 3 loops four parts over eight entries; the others loop three parts over six.
		secuencia[3] = "part4";
		secuencia[4] = "part1";
		secuencia[5] = "part2";
		secuencia[6] = "part3";
		secuencia[7] = "part4";
	}
	
	public void secuenciaS4()
	{
		dejaNull();
		folder = "stage4";
		secuencia[0] = "part1";
		secuencia[1] = "part2";
		secuencia[2] = "part3";
		secuencia[3] = "part1";
		secuencia[4] = "part2";
		secuencia[5] = "part3";

	}
	
	public void secuenciaS5()
	{
		dejaNull();
		folder = "stage5";

		secuencia[0] = "part1";
		secuencia[1] = "part2";
		secuencia[2] = "part3";
		secuencia[3] = "part1";
		secuencia[4] = "part2";
		secuencia[5] = "part3";
	}
}
