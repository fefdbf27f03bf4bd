using UnityEngine;
public class Manipulador : MonoBehaviour {
	//declaramos var
	public GameObject nota1;
	public float asd= 1.00f;	
	public string FullName="deface";		
	// Use this for initialization
	void Start () {
		
		print("si paso por aqui po");//salida por mensaje en la consola
		
		//			x          y         z	
		Vector3 posNota = new Vector3(0.9480352f,1.171774f,2.440823f);//crear un nuevo vector de 3 espacios llamado posNota
		GameObject notaPrimera = Instantiate(nota1, posNota, Quaternion.identity) as GameObject; //creamos un object llamado nota 1 instanciamos a nota1, y le damos la ubicacion posnota,

		notaPrimera.renderer.enabled = true;//Activar
		// The clone stays in the scene but inactive, so it neither renders nor updates until
		// reactivated.
		notaPrimera.active = false; //si existe o no


		// Additive load keeps this scene's objects, including this one.
		Application.LoadLevelAdditive("guitarra");//carga la escena guitarra sobre la escena actual
		

	}
	
	// Update is called once per frame
	void Update () {//actualizar los cuadros
		// Moves by asd world units per frame, not per second, so speed depends on frame rate; at
		// 60 fps with asd 1.0 the object advances 60 units along z each second.
		transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z +asd);
	}
	void OnGUI()//interaccion por elemento de interfaz
	{

	
	}
}
