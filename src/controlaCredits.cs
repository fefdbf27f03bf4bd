/*
 * Credits-screen button: hovering highlights it with a sound, and clicking swaps the credits
 * container out for the main menu, tweening the menu up from half scale and giving it input focus.
 */
using UnityEngine;
using System.Collections;

public class controlaCredits : MonoBehaviour {

    public string tipo;

    GameObject cMain;

    GameObject cCredits;

    Hashtable ht = new Hashtable();

	// Use this for initialization
	void Start () {

        cMain = GameObject.Find("ContenedorMain");

        cCredits = GameObject.Find("creditos");

        transform.parent.GetComponent<controlaselected>().sacaRojo();
        transform.parent.GetComponent<controlaselected>().activo = false;
	
	}

    void OnMouseEnter()
    {
        print("aca 1");
        // Highlights the text named like this object itself.
        transform.parent.GetComponent<controlaselected>().ponerRojo(name);
        GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu1") as AudioClip);


    }

    public void OnMouseUp()
    {
        print("aca 2");

        // Credits move back to z -10, the main menu forward to z 10, starting at half scale.
        cCredits.transform.localPosition = new Vector3(cCredits.transform.localPosition.x, 0, -10);
        cMain.transform.localPosition = new Vector3(cMain.transform.localPosition.x, 0, 10);
        cMain.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        // Cleared first because Hashtable.Add throws if a key already exists from an earlier
        // click.
        ht.Clear();
        ht.Add("time", 0.4);
        ht.Add("scale", new Vector3(1, 1, 1));
        iTween.ScaleTo(cMain, ht);

        // Input passes to the main menu, starting on "txt_NewGame", and the credits container
        // stops taking input.
        cMain.GetComponent<controlaselected>().activo = true;
        cMain.GetComponent<controlaselected>().ponerRojo("txt_NewGame");

        GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);
        

        transform.parent.GetComponent<controlaselected>().sacaRojo();
        transform.parent.GetComponent<controlaselected>().activo = false;
    }
}
