/*
 * Drives one button or label of the options menu: the string in tipo picks its role, such as
 * stepping resolution, quality or post-processing, toggling fullscreen, dragging volume, applying
 * settings, returning to the main menu or opening the key-definition screen. Every instance shares
 * the pending choices through static fields of staticMenu (index, fullscreen, calidad, bloom), and
 * "aplicar" saves them to PlayerPrefs and starts setear. Start fills each label from that shared
 * state and raises the parent controlaselected's maximo to the largest indexMenu. Update adds
 * keyboard and gamepad navigation, using staticMenu.presed as a latch shared by all buttons so one
 * stick push moves the selection only once.
 */
using UnityEngine;
using System.Collections;

public class OptionsButtons : MonoBehaviour {

    /// <summary>
    /// Role of this instance, compared against strings such as "masres", "menoscal", "vol",
    /// "aplicar" or "definekeys"; an unmatched value gives a button that only highlights and plays
    /// a sound.
    /// </summary>
    public string tipo;
    /// <summary>
    /// Row position for stick navigation; rows run from 1 up to the parent's maximo, and 0 leaves
    /// the button out of Update entirely.
    /// </summary>
    public int indexMenu;

    /// <summary>
    /// Number of entries in resolutions, counted only when tipo is "masres", so only that instance
    /// can clamp staticMenu.index to the top of the list.
    /// </summary>
    int cantidad;

    /// <summary>
    /// Each instance reads its own copy in Start; the shared staticMenu.index selects an entry from
    /// it.
    /// </summary>
    Resolution[] resolutions;

    /// <summary>
    /// Menu containers found by name in Start; switching screens moves one to z 10 and the other to
    /// z -10.
    /// </summary>
    GameObject cMain;
    GameObject cOptions;
    GameObject cDefine;

    /// <summary>
    /// Argument table for iTween, reused on every click, so it is cleared before keys are added
    /// again.
    /// </summary>
    Hashtable ht = new Hashtable();

    // Use this for initialization
    void Start () {

        cMain = GameObject.Find("ContenedorMain");
        cOptions = GameObject.Find("ContenedorOptions");
        cDefine = GameObject.Find("ContenedorDefine");

        

        // Every instance repeats this, so the options container starts with nothing highlighted
        // and ignores input until another screen activates it.
        transform.parent.GetComponent<controlaselected>().sacaRojo();
        transform.parent.GetComponent<controlaselected>().activo = false;

        resolutions = Screen.resolutions;

      

        // Shows the current screen size and sets staticMenu.index to that size's position in
        // resolutions.
        if (tipo == "masres")
        {
            transform.parent.Find("Resolucion").GetComponent<TextMesh>().text = "" + Screen.width + "x" + Screen.height;

            foreach (Resolution res in resolutions)
            {
                // If several entries share the current width and height, the index of the last one
                // is kept.
                if (res.width == Screen.width && res.height == Screen.height)
                {
                    staticMenu.index = cantidad;
                }
                cantidad++;
            }
        }

        // Fullscreen marker drawn on this object itself: "x" when staticMenu.fullscreen is set,
        // "-" otherwise.
        if (tipo == "fullWindows")
        {
            transform.GetComponent<TextMesh>().text = "-";
            if (staticMenu.fullscreen)
            {
                transform.GetComponent<TextMesh>().text = "x";
            }
        }

        // The six quality levels map in order to "very low", "low", "medium", "high", "very high"
        // and "ultra"; the same mapping recurs in mouseup and setear.
        if (tipo == "mascal")
        {
            switch(staticMenu.calidad)
            {
                case QualityLevel.Fastest:
                    transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "very low";
                    break;
                case QualityLevel.Fast:
                    transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "low";
                    break;
                case QualityLevel.Simple:
                    transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "medium";
                    break;
                case QualityLevel.Good:
                    transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "high";
                    break;
                case QualityLevel.Beautiful:
                    transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "very high";
                    break;
                case QualityLevel.Fantastic:
                    transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "ultra";
                    break;
            }
        }

        if (tipo == "masvol")
        {
            // The bar's x equals volume minus 0.5, so volume 0..1 spans x -0.5..0.5; volume 0.75
            // puts it at 0.25.
            transform.parent.Find("Volumen").Find("barrita").localPosition = new Vector3(AudioListener.volume - 0.5f, transform.parent.Find("Volumen").Find("barrita").localPosition.y, transform.parent.Find("Volumen").Find("barrita").localPosition.z);
        }

        if (tipo == "maspost")
        {
            transform.parent.Find("post").GetComponent<TextMesh>().text = staticMenu.bloom; 
        }
        

        // Leaves maximo holding the largest indexMenu among the buttons whose Start has run, which
        // Update uses to wrap from the last row to the first.
        if (indexMenu > transform.parent.GetComponent<controlaselected>().maximo)
        {
            transform.parent.GetComponent<controlaselected>().maximo = indexMenu;
        }

    }

    void OnMouseEnter ()
    {
        // Hover sound, also played when Update selects this button with the stick.
        GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu1") as AudioClip);

        // Row labels ("res", "cal", "post") keep their colour; every other type turns black.
        if (tipo != "res" && tipo != "cal" && tipo !="post")
        {
            GetComponent<Renderer>().material.color = Color.black;
        }

        // A row's label and its minus and plus buttons all highlight the same text object, so the
        // selection looks the same whichever part of the row is hovered.
        switch (tipo)
        {

            case "menospost":
            case "maspost":
            case "post":
                transform.parent.GetComponent<controlaselected>().ponerRojo("txt_post");
                break;

            case "menosres":
            case "masres":
            case "res":
                transform.parent.GetComponent<controlaselected>().ponerRojo("txt_resolucion");
                break;

            case "fs":
            case "fullWindows":
                transform.parent.GetComponent<controlaselected>().ponerRojo("txt_fullScreen");
                break;

            case "menoscal":
            case "mascal":
            case "cal":
                transform.parent.GetComponent<controlaselected>().ponerRojo("txt_Calidad");
                break;

            case "vol":
            case "menosvol":
            case "masvol":
                transform.parent.GetComponent<controlaselected>().ponerRojo("txt_volumen");
                break;

            case "volver":
                transform.parent.GetComponent<controlaselected>().ponerRojo("Volver");
                break;

            case "aplicar":
                transform.parent.GetComponent<controlaselected>().ponerRojo("Aplicar");
                break;

            case "definekeys":
                transform.parent.GetComponent<controlaselected>().ponerRojo("Define Keys");
                break;


        }
        
    }

    void OnMouseExit()
    {
        // Only the minus and plus arrows and "fullWindows" go back to white; the listed types keep
        // whatever colour they have.
        if (tipo != "volver" && tipo != "aplicar" && tipo != "definekeys" && tipo != "res" && tipo != "fs" && tipo != "cal" && tipo != "vol" && tipo !="post")
        {
            GetComponent<Renderer>().material.color = Color.white;
        }

        
    }

    

    public void OnMouseUp()
    {
        
        // Kept public so Update can press the minus and plus buttons of a row on stick input.
        mouseup(tipo);
        
    }

    /// <summary>
    /// Performs the action for tipoBoton; most cases only change shared staticMenu state and label
    /// text, and nothing reaches QualitySettings or PlayerPrefs until "aplicar".
    /// </summary>
    void mouseup (string tipoBoton)
    {
        

        switch (tipoBoton)
        {

            // The two tests run in this order so one click moves one step: "high" fails the first
            // test and becomes "low"; "low" becomes "off" and then fails the second test.
            case "menospost":
               print (staticMenu.bloom);
               if (transform.parent.Find("post").GetComponent<TextMesh>().text == "low")
               {
                   transform.parent.Find("post").GetComponent<TextMesh>().text = "off";
               }
               if (transform.parent.Find("post").GetComponent<TextMesh>().text == "high")
               {
                   transform.parent.Find("post").GetComponent<TextMesh>().text = "low";
               }

               break;

            // Checking "low" before "off" keeps a click from moving two steps: "off" becomes "low"
            // here and stops, rather than going on to "high".
            case "maspost":
               if (transform.parent.Find("post").GetComponent<TextMesh>().text == "low")
               {
                   transform.parent.Find("post").GetComponent<TextMesh>().text = "high";
               }
               if (transform.parent.Find("post").GetComponent<TextMesh>().text == "off")
               {
                   transform.parent.Find("post").GetComponent<TextMesh>().text = "low";
               }

               break;

            // Steps down one resolution and clamps at 0; from index 0 it goes to -1 and is set
            // back to 0.
            case "menosres":
                staticMenu.index--;

                if (staticMenu.index <= 0)
                {
                    staticMenu.index = 0;
                }

                transform.parent.Find("Resolucion").GetComponent<TextMesh>().text = "" + resolutions[staticMenu.index].width + "x" + resolutions[staticMenu.index].height;
                
                break;

            case "masres":
               // Clamps to the last entry; with cantidad 10, index 9 becomes 10 and is set back to
               // 9.
               staticMenu.index++;
                                
                if (staticMenu.index >= cantidad)
                {
                    staticMenu.index = cantidad - 1;
                }

                transform.parent.Find("Resolucion").GetComponent<TextMesh>().text = "" + resolutions[staticMenu.index].width + "x" + resolutions[staticMenu.index].height;
                
             
                break;

            case "fullWindows":
            case "fs":

                // Flips the pending fullscreen flag and writes "X" or "-" to the fullScreen child;
                // the screen mode itself is not changed here.
                if (!staticMenu.fullscreen)
                {
                    staticMenu.fullscreen = true;

                    transform.parent.Find("fullScreen").GetComponent<TextMesh>().text = "X";
                }
                else
                {
                    staticMenu.fullscreen = false;

                    transform.parent.Find("fullScreen").GetComponent<TextMesh>().text = "-";
                }


                break;

            case "mascal":

                // Raises quality one level and relabels; Fantastic has no case, so at the top
                // level the click does nothing.
                switch (staticMenu.calidad)
                {
                    case QualityLevel.Fastest:
                        staticMenu.calidad = QualityLevel.Fast;
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "low";
                        break;
                    case QualityLevel.Fast:
                        staticMenu.calidad = QualityLevel.Simple;
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "medium";
                        break;
                    case QualityLevel.Simple:
                        staticMenu.calidad = QualityLevel.Good;
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "high";
                        break;
                    case QualityLevel.Good:
                        staticMenu.calidad = QualityLevel.Beautiful;
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "very high";
                        break;
                    case QualityLevel.Beautiful:
                        staticMenu.calidad = QualityLevel.Fantastic;
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "ultra";
                        break;
                }

                break;

            case "menoscal":

                // Lowers quality one level; Fastest has no case, so the bottom level stays put.
                switch (staticMenu.calidad)
                {
                    case QualityLevel.Fast:
                        staticMenu.calidad = QualityLevel.Fastest;
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "very low";
                        break;
                    case QualityLevel.Simple:
                        staticMenu.calidad = QualityLevel.Fast;
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "low";
                        break;
                    case QualityLevel.Good:
                        staticMenu.calidad = QualityLevel.Simple;
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "medium";
                        break;
                    case QualityLevel.Beautiful:
                        staticMenu.calidad = QualityLevel.Good;
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "high";
                        break;
                    case QualityLevel.Fantastic:
                        staticMenu.calidad = QualityLevel.Beautiful;
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "very high";
                        break;
                }

                break;

            case "definekeys":
                
                // Brings the key-definition container forward and pushes options back, then grows
                // it from half scale to full over 0.4 seconds.
                cDefine.transform.localPosition = new Vector3(0, 0, 10);
                cOptions.transform.localPosition = new Vector3(cOptions.transform.localPosition.x, 0, -10);

                cDefine.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                
                // Hashtable.Add throws on a key already present, so the table is emptied before
                // each reuse.
                ht.Clear();
                ht.Add("time", 0.4);
                ht.Add("scale", new Vector3(1, 1, 1));
                iTween.ScaleTo(cDefine, ht);

                // Passes input from the options container to the define container and starts the
                // selection on btnc1.
                transform.parent.GetComponent<controlaselected>().sacaRojo();
                transform.parent.GetComponent<controlaselected>().activo = false;

                cDefine.GetComponent<controlaselected>().activo = true;

                cDefine.GetComponent<controlaselected>().ponerRojo("btnc1");
                staticMenu.indexMenu2 = 1;

                GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);


                GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("optionsToDefine");





                break;

            case "aplicar":
                // Stores the chosen resolution from this instance's list, fullscreen as "True" or
                // "False", and quality by enum name.
                PlayerPrefs.SetInt("width", resolutions[staticMenu.index].width);
                PlayerPrefs.SetInt("height", resolutions[staticMenu.index].height);
                PlayerPrefs.SetString("fullScreen", staticMenu.fullscreen.ToString());
                PlayerPrefs.SetString("quality", staticMenu.calidad.ToString());
                


                GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);

                // Applies bloom and quality, then refreshes labels after a short wait.
                StartCoroutine(setear());

                break;

            case "volver":
                // Same screen swap as "definekeys", but back to the main container with
                // "txt_NewGame" highlighted.
                cMain.transform.localPosition = new Vector3(cMain.transform.localPosition.x, 0, 10);
                cOptions.transform.localPosition = new Vector3(cOptions.transform.localPosition.x, 0, -10);

                cMain.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                
                ht.Clear();
                ht.Add("time", 0.4);
                ht.Add("scale", new Vector3(1, 1, 1));

                GameObject.Find("CamaraMenu").GetComponent<AudioSource>().PlayOneShot(Resources.Load("sonidos/sonidomenu2") as AudioClip);

                iTween.ScaleTo(cMain, ht);

                transform.parent.GetComponent<controlaselected>().sacaRojo();
                transform.parent.GetComponent<controlaselected>().activo = false;

                cMain.GetComponent<controlaselected>().ponerRojo("txt_NewGame");

                cMain.GetComponent<controlaselected>().activo = true;

                // Drops any unapplied quality choice by reloading the live level and relabelling
                // it; the post label is reset to the last applied bloom.
                staticMenu.calidad = QualitySettings.currentLevel;

                switch (staticMenu.calidad)
                {
                    case QualityLevel.Fastest:
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "very low";
                        break;
                    case QualityLevel.Fast:
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "low";
                        break;
                    case QualityLevel.Simple:
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "medium";
                        break;
                    case QualityLevel.Good:
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "high";
                        break;
                    case QualityLevel.Beautiful:
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "very high";
                        break;
                    case QualityLevel.Fantastic:
                        transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "ultra";
                        break;
                }

                transform.parent.Find("post").GetComponent<TextMesh>().text = staticMenu.bloom; 

                

                GameObject.Find("cameradummy").GetComponent<Animation>().PlayQueued("optionsToMain");

                break;


        }
    }

    /// <summary>
    /// Unity calls this every frame while the mouse is held on the button, and Update calls it
    /// every frame the stick is held on the volume row.
    /// </summary>
    public void OnMouseDrag()
    {
        switch (tipo)
        {

            case "menosvol":
                // Each call moves volume by 0.005 and clamps it to 0..1, so a full sweep takes 200
                // calls.
                AudioListener.volume -= 0.005f;
                if (AudioListener.volume < 0)
                {
                    AudioListener.volume = 0;
                }
                transform.parent.Find("Volumen").Find("barrita").localPosition = new Vector3(AudioListener.volume - 0.5f, transform.parent.Find("Volumen").Find("barrita").localPosition.y, transform.parent.Find("Volumen").Find("barrita").localPosition.z);
                // Volume is stored on every step, not only on "aplicar".
                PlayerPrefs.SetFloat("volume", AudioListener.volume);

                break;

            case "masvol":
                AudioListener.volume += 0.005f;
                if (AudioListener.volume > 1)
                {
                    AudioListener.volume = 1;
                }
                transform.parent.Find("Volumen").Find("barrita").localPosition = new Vector3(AudioListener.volume - 0.5f, transform.parent.Find("Volumen").Find("barrita").localPosition.y, transform.parent.Find("Volumen").Find("barrita").localPosition.z);
                PlayerPrefs.SetFloat("volume", AudioListener.volume);

                break;

        }

    }

    /// <summary>
    /// Commits the pending bloom and quality, waits 0.3 seconds, then rewrites the Calidad and post
    /// labels from staticMenu.
    /// </summary>
    IEnumerator setear()
    {
        // The bloom value is read from the post label, which "menospost" and "maspost" edit
        // directly.
        staticMenu.bloom = transform.parent.Find("post").GetComponent<TextMesh>().text;

        PlayerPrefs.SetString("bloom", staticMenu.bloom);

        GameObject.Find("CamaraMenu").GetComponent<setBloom>().SetBloom();
        

        // Quality is applied live here; resolution and fullscreen are only stored in PlayerPrefs
        // by "aplicar".
        QualitySettings.currentLevel = staticMenu.calidad;

        yield return new WaitForSeconds(0.3f);

        switch (staticMenu.calidad)
        {
            case QualityLevel.Fastest:
                transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "very low";
                break;
            case QualityLevel.Fast:
                transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "low";
                break;
            case QualityLevel.Simple:
                transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "medium";
                break;
            case QualityLevel.Good:
                transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "high";
                break;
            case QualityLevel.Beautiful:
                transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "very high";
                break;
            case QualityLevel.Fantastic:
                transform.parent.Find("Calidad").GetComponent<TextMesh>().text = "ultra";
                break;
        }

        transform.parent.Find("post").GetComponent<TextMesh>().text = staticMenu.bloom;               

    }

	// Update is called once per frame
	void Update () {

        // Stick input only counts while this container is active, and only for buttons with a row
        // index.
        if (transform.parent.GetComponent<controlaselected>().activo && indexMenu > 0)
        {
            // Pushing up selects the row above: the button whose index is one below the current
            // selection claims it.
            if (Input.GetAxis("Vertical") >= 0.8f)
            {
                // The second test wraps the list: with maximo 6 and row 1 selected, pushing up
                // selects row 6.
                if ((staticMenu.indexMenu == indexMenu + 1) || (staticMenu.indexMenu == 1 && indexMenu == transform.parent.GetComponent<controlaselected>().maximo))
                {
                    if (!staticMenu.presed)
                    {
                        staticMenu.tiempo = 0;
                        staticMenu.presed = true;

                        OnMouseEnter();
                        
                    }
                }
                
            }

            if (Input.GetAxis("Vertical") <= -0.8f)
            {
                // Mirror of the up case; with row 6 selected as maximo, pushing down wraps to row
                // 1.
                if ((staticMenu.indexMenu == indexMenu - 1) || (staticMenu.indexMenu == transform.parent.GetComponent<controlaselected>().maximo && indexMenu == 1))
                {
                    if (!staticMenu.presed)
                    {
                        staticMenu.tiempo = 0;
                        staticMenu.presed = true;

                        OnMouseEnter();
                    }
                }
 
            }

            // Releases the shared latch once both axes return within ±0.5 or staticMenu.tiempo
            // exceeds 0.8; until then no button acts on another push.
            if ((Input.GetAxis("Vertical") <= 0.5f && Input.GetAxis("Vertical") >= -0.5 && Input.GetAxis("Horizontal") <= 0.5f && Input.GetAxis("Horizontal") >= -0.5f) || staticMenu.tiempo > 0.8f)
            {
                staticMenu.tiempo = 0;
                staticMenu.presed = false;
            }

            // Sideways on a selected row presses the row's plus or minus button once per push,
            // through the latch.
            if (Input.GetAxis("Horizontal") >= 0.8f && !staticMenu.presed && staticMenu.indexMenu == indexMenu)
            {
                staticMenu.tiempo = 0;
                staticMenu.presed = true;

                switch (tipo)
                {
                    case "res":
                        transform.parent.Find("masResolucion").GetComponent<OptionsButtons>().OnMouseUp();
                        break;
                    case "cal":
                        transform.parent.Find("masCalidad").GetComponent<OptionsButtons>().OnMouseUp();
                        break;
                    case "post":
                        transform.parent.Find("masPost").GetComponent<OptionsButtons>().OnMouseUp();
                        break;
                    
                }

             
            
            }
            else if (Input.GetAxis("Horizontal") <= -0.8f && !staticMenu.presed && staticMenu.indexMenu == indexMenu)
            {
                staticMenu.tiempo = 0;
                staticMenu.presed = true;

                switch (tipo)
                {
                    case "res":
                        transform.parent.Find("menosResolucion").GetComponent<OptionsButtons>().OnMouseUp();
                        break;
                    case "cal":
                        transform.parent.Find("menosCalidad").GetComponent<OptionsButtons>().OnMouseUp();
                        break;
                    case "post":
                        transform.parent.Find("menosPost").GetComponent<OptionsButtons>().OnMouseUp();
                        break;
                }


            }

            // Volume skips the latch, so holding the stick drags the volume every frame.
            if (Input.GetAxis("Horizontal") >= 0.8f && tipo == "vol" && staticMenu.indexMenu == indexMenu)
            {

                transform.parent.Find("masVolumen").GetComponent<OptionsButtons>().OnMouseDrag();

            }
            else if (Input.GetAxis("Horizontal") <= -0.8f && tipo == "vol" && staticMenu.indexMenu == indexMenu)
            {

                transform.parent.Find("menosVolumen").GetComponent<OptionsButtons>().OnMouseDrag();

            }

            
            
        }

        
        

	}
}
