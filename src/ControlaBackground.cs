using UnityEngine;

/// <summary>
/// Keeps three scenery rooms turning around the X axis, 90 degrees apart, and replaces each one
/// with the next part of the stage sequence once it has turned out of view.
/// </summary>
public class ControlaBackground : MonoBehaviour {
	
	int index;
	GameObject cuarto1;
	GameObject cuarto2;
	GameObject cuarto3;

	string folder;
	int velocidad;
	Vector3 pos = new Vector3(0,0,0);

	SecuenciasStages stages = new SecuenciasStages();


	// Use this for initialization
	void Start () {
	
		// A stage number outside 1 to 5 leaves the sequence all null and folder unset, so no part
		// can be loaded.
		switch(staticMenu.Loaded)
		{
		case 1:
			stages.secuenciaS1();
			break;
		case 2:
			stages.secuenciaS2();
			break;
		case 3:
			stages.secuenciaS3();
			break;
		case 4:
			stages.secuenciaS4();
			break;
		case 5:
			stages.secuenciaS5();
			break;
		}
		print("que wea cree el stage " + staticMenu.Loaded);
		folder=stages.folder;
		print("que wea cree La carpeta " + folder);

		index=0;
		// Starting angles 0, -90 and -180 space the three rooms evenly over the 270 degree cycle
		// kept by girar.
		agregarNuevoCuarto(ref cuarto1,0);
		agregarNuevoCuarto(ref cuarto2,-90);
		agregarNuevoCuarto(ref cuarto3,-180);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!staticVars.pauseGame)
		{
			velocidad=10;
			// Scales the step to a 60 fps frame count; at 30 fps delta is 2.
			float delta=Time.smoothDeltaTime*60;
			girar(ref cuarto1,delta);
			girar(ref cuarto2,delta);
			girar(ref cuarto3,delta);
		}






	}

	void girar(ref GameObject obj,float delta){
		// Each frame-unit turns 0.03 * 10 = 0.3 degrees, so one 270 degree cycle takes 900
		// frame-units.
		obj.GetComponent<VariablesPartes>().rotate-=0.03f * velocidad * delta;
		obj.transform.rotation=Quaternion.Euler(obj.GetComponent<VariablesPartes>().rotate,0,0);
		if(obj.GetComponent<VariablesPartes>().rotate <= -225)
		{
			// Adding 270 puts the replacement behind the other two rooms while keeping any
			// overshoot; -225.3 becomes 44.7.
			float rotacionActual = obj.GetComponent<VariablesPartes>().rotate + 270;
			Destroy(obj);
			agregarNuevoCuarto(ref obj , rotacionActual);
		}
	}

	void agregarNuevoCuarto (ref GameObject obj,float rotacion){
		//check si el siguiente elemento de la secuencia es nulo
		//significa que hay que poner de nuevo al inicio el index
		//porque se acabo la lista
		if(stages.secuencia[index] == null)
		{
			index=0;
		}

		obj=Instantiate(Resources.Load(folder + "/" + stages.secuencia[index]),pos,Quaternion.identity) as GameObject;
		obj.GetComponent<VariablesPartes>().rotate=rotacion;
		obj.transform.rotation=Quaternion.Euler(obj.GetComponent<VariablesPartes>().rotate,0,0);
		index++;
	}
}
