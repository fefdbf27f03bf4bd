/*
 * Keeps track of which child button under this menu container is highlighted, toggles its visuals,
 * and lets the keyboard or joystick activate it. ponerRojo highlights a child found by name and
 * restores the previous one, while sacaRojo clears the current one. Both choose their behaviour
 * from the container's own GameObject name, and worldmap uses a different set of child parts.
 * Update animates the highlighted child's gradiante texture and, on Enter, keypad Enter or
 * joystick button 0, calls the matching handler on the selected child's component. Shared
 * staticMenu fields carry the chosen indexMenu and the apretada flag that blocks repeat
 * activations until the key is released.
 */
using UnityEngine;

public class controlaselected : MonoBehaviour 
{

	/// <summary>
	/// Name of the child currently highlighted, looked up with transform.Find on each use; null
	/// means nothing is highlighted, which turns off both the texture animation and Enter
	/// activation in Update.
	/// </summary>
	private string selected;
	public int maximo;
	/// <summary>
	/// Float frame position into staticMenu.selected, advanced by elapsed time in Update and
	/// truncated to an int when read.
	/// </summary>
	private float index;
	/// <summary>
	/// When false, Update neither animates the highlight nor reacts to Enter, though releasing the
	/// key still clears staticMenu.apretada.
	/// </summary>
	public bool activo=true;
	
	/// <summary>
	/// Highlights the named child and restores the previous one if it differs; passing the same
	/// name again only reapplies the highlight. Every name passed must exist under this transform
	/// with the parts used below, since each Find result is dereferenced directly.
	/// </summary>
	public void ponerRojo(string name)
	{
		// The parameter hides the component's name property, so this.name is needed to test the
		// container's GameObject name.
		if(this.name!="worldmap")
		{
			transform.Find(name).renderer.material.color=new Color(135f/255f,32f/255f,32f/255f);
			transform.Find(name).transform.Find("gradiante").renderer.enabled=true;
			if(selected!=null && selected!=name)
			{
				
				transform.Find(selected).renderer.material.color=new Color(1,1,1);
				transform.Find(selected).transform.Find("gradiante").renderer.enabled=false;
				// In these two containers the non-back entries carry video and three text parts
				// that are shown only while selected.
				if (this.name=="ContenedorDificultad" || this.name=="contenedorModo")
				{
					if(selected!="txt_back") // si no es el back 
					{
						transform.Find(selected).transform.Find("video").transform.renderer.enabled=false;
						transform.Find(selected).transform.Find("texto1").transform.renderer.enabled=false;
						transform.Find(selected).transform.Find("texto2").transform.renderer.enabled=false;
						transform.Find(selected).transform.Find("texto3").transform.renderer.enabled=false;
					}
				}
			}
			selected=name; 
			// Copies the selected child's indexMenu into staticMenu; containers not listed here,
			// such as creditos, leave indexMenu unchanged.
			switch(this.name)
			{
				case("ContenedorMain"):
					staticMenu.indexMenu=transform.Find(selected).GetComponent<MainMenuButton>().indexMenu;
				break;
				case("ContenedorOptions"):
					staticMenu.indexMenu=transform.Find(selected).GetComponent<OptionsButtons>().indexMenu;
				break;
				case("ContenedorDefine"):
					staticMenu.indexMenu=transform.Find(selected).GetComponent<definekeysbuttons>().indexMenu;
				break;
				case("ContenedorDificultad"):
					if(selected!="txt_back") // si no es el back 
					{
						transform.Find(selected).transform.Find("video").transform.renderer.enabled=true;
						transform.Find(selected).transform.Find("texto1").transform.renderer.enabled=true;
						transform.Find(selected).transform.Find("texto2").transform.renderer.enabled=true;
						transform.Find(selected).transform.Find("texto3").transform.renderer.enabled=true;
					}
					staticMenu.indexMenu=transform.Find(selected).GetComponent<selectDificultad>().indexMenu;
				break;
				case("contenedorModo"):
					if(selected!="txt_back")
					{
						transform.Find(selected).transform.Find("video").transform.renderer.enabled=true;
						transform.Find(selected).transform.Find("texto1").transform.renderer.enabled=true;
						transform.Find(selected).transform.Find("texto2").transform.renderer.enabled=true;
						transform.Find(selected).transform.Find("texto3").transform.renderer.enabled=true;
					}
					staticMenu.indexMenu=transform.Find(selected).GetComponent<selectModo>().indexMenu;
				break;
				case("hudTryAgain"):
					staticMenu.indexMenu=transform.Find(selected).GetComponent<selectRetry>().indexMenu;
				break;
				case("hudPause"):
					staticMenu.indexMenu=transform.Find(selected).GetComponent<selectPause>().indexMenu;
				break;
				case("quickPlay"):
					staticMenu.indexMenu=transform.Find(selected).GetComponent<controlaquick>().indexMenu;
				break;
				case("mensajenGame"):
				case("mensajenoData"):
					staticMenu.indexMenu=transform.Find(selected).GetComponent<controlaNewGame>().indexMenu;
				break;
			}
		}
		else
		{
			// On the world map, non-Volver entries use arrow, contTexto, glow and score parts, so
			// the previous one is shrunk back to scale 1 and dimmed; Volver is restored like an
			// ordinary button.
			if(selected!=null && selected!="Volver")	
			{
				transform.Find(selected).transform.Find("arrow").GetComponent<MeshRenderer>().enabled =false;
				transform.Find(selected).transform.Find("contTexto").transform.localScale=new Vector3(1,1,1);
				transform.Find(selected).transform.Find("contTexto").transform.Find("textos").renderer.material.color= new Color(150f/255f,150f/255f,150f/255f,100f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("letra1").renderer.material.color= new Color(150f/255f,150f/255f,150f/255f,100f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("letra2").renderer.material.color= new Color(150f/255f,150f/255f,150f/255f,100f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("letra3").renderer.material.color= new Color(150f/255f,150f/255f,150f/255f,100f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("score").renderer.material.color= new Color(1f,198f/255f,0,100f/255f);
				transform.Find(selected).transform.renderer.material.color= new Color(140f/255f,140f/255f,140f/255f,255f/255f);
				transform.Find(selected).transform.Find("glow").GetComponent<MeshRenderer>().enabled=false;
			}
			else if (selected!=null) // es el back
			{
				transform.Find(selected).renderer.material.color=new Color(1,1,1);
				transform.Find(selected).transform.Find("gradiante").renderer.enabled=false;
			}
			
			selected=name; 

			if(selected!="Volver") // no es el boton de volver
			{
				transform.Find(selected).transform.Find("arrow").GetComponent<MeshRenderer>().enabled =true;
				// Enlarges the text group by half again, so scale 1 becomes 1.5, and raises the
				// alpha of its colours to full.
				transform.Find(selected).transform.Find("contTexto").transform.localScale=new Vector3(1.5f,1.5f,1.5f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("textos").renderer.material.color= new Color(130f/255f,130f/255f,130f/255f,255f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("letra1").renderer.material.color= new Color(130f/255f,130f/255f,130f/255f,255f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("letra2").renderer.material.color= new Color(130f/255f,130f/255f,130f/255f,255f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("letra3").renderer.material.color= new Color(130f/255f,130f/255f,130f/255f,255f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("score").renderer.material.color= new Color(1f,198f/255f,0,255f/255f);
				transform.Find(selected).transform.renderer.material.color= new Color(220f/255f,220f/255f,220f/255f,255f/255f);
				transform.Find(selected).transform.Find("glow").GetComponent<MeshRenderer>().enabled=true;
				staticMenu.indexMenu=transform.Find(selected).GetComponent<controlaWorldMap>().indexMenu;
			}
			else // es el boton de volver
			{
				// Volver gets the same colour and gradiante highlight as buttons in the other
				// containers.
				transform.Find(name).renderer.material.color=new Color(135f/255f,32f/255f,32f/255f);
				transform.Find(name).transform.Find("gradiante").renderer.enabled=true;
				staticMenu.indexMenu=transform.Find(selected).GetComponent<controlaWorldMap>().indexMenu;
			}

		}
	}
		
	/// <summary>
	/// Removes the highlight from the current selection, choosing the restore path by container
	/// name, then sets selected to null; does nothing when nothing is selected.
	/// </summary>
	public void sacaRojo()
	{
		if(selected!=null)
		{
			// Here name is the container's GameObject name, because this method has no parameter
			// hiding it.
			if(name!="worldmap" || selected=="Volver")
			{
				transform.Find(selected).renderer.material.color=new Color(1,1,1);
				transform.Find(selected).transform.Find("gradiante").renderer.enabled=false;
			}
			else
			{
				transform.Find(selected).transform.Find("arrow").GetComponent<MeshRenderer>().enabled =false;
				transform.Find(selected).transform.Find("contTexto").transform.localScale=new Vector3(1,1,1);
				transform.Find(selected).transform.Find("contTexto").transform.Find("textos").renderer.material.color= new Color(130f/255f,130f/255f,130f/255f,100f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("letra1").renderer.material.color= new Color(130f/255f,130f/255f,130f/255f,100f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("letra2").renderer.material.color= new Color(130f/255f,130f/255f,130f/255f,100f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("letra3").renderer.material.color= new Color(130f/255f,130f/255f,130f/255f,100f/255f);
				transform.Find(selected).transform.Find("contTexto").transform.Find("score").renderer.material.color= new Color(1f,198f/255f,0,100f/255f);
				transform.Find(selected).transform.renderer.material.color= new Color(140f/255f,140f/255f,140f/255f,255f/255f);
				transform.Find(selected).transform.Find("glow").GetComponent<MeshRenderer>().enabled=false;
				
			}

			if (name=="ContenedorDificultad" || name=="contenedorModo")
			{
				if(selected!="txt_back") // si no es el back 
				{
					transform.Find(selected).transform.Find("video").transform.renderer.enabled=false;
					transform.Find(selected).transform.Find("texto1").transform.renderer.enabled=false;
					transform.Find(selected).transform.Find("texto2").transform.renderer.enabled=false;
					transform.Find(selected).transform.Find("texto3").transform.renderer.enabled=false;
				}
			}
			selected=null;
		}
	}
	
	void Update()
	{
		if(activo)
		{
			// On the world map only Volver is animated; the other entries use the arrow and glow
			// highlight instead.
			if(selected !=null && (name!="worldmap" || selected=="Volver"))
			{
			transform.Find(selected).transform.Find("gradiante").renderer.material.mainTexture=staticMenu.selected[(int)index];
			// Advances about one frame per 1/60 second regardless of frame rate: at 30 fps
			// smoothDeltaTime is about 0.033, so index grows by about 2 per frame. Once index
			// passes 44 it restarts at 0, so staticMenu.selected must hold at least 45 textures.
			index+= Time.smoothDeltaTime*60 ;
			if (index>44) index=0;
			}
		}
		
		if(activo && !staticMenu.apretada)
		{
			// Full scale serves as the test that this container is showing; a container scaled
			// below 1 ignores input.
			if (transform.localScale.x>=1f) // el menu esta activo
			{
				if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.JoystickButton0))
				{
					if (selected!=null && !staticMenu.esperaInput)
					{
					print("cuando mierda pasa esto ");
						switch(this.name)
						{
						case("ContenedorMain"):
							transform.Find(selected).GetComponent<MainMenuButton>().OnMouseUp();
						break;
							
						case("ContenedorOptions"):
							transform.Find(selected).GetComponent<OptionsButtons>().OnMouseUp();
						break;
							
						case("ContenedorDefine"):
							transform.Find(selected).GetComponent<definekeysbuttons>().OnMouseUp();
						break;
							
						case("ContenedorDificultad"):
							transform.Find(selected).GetComponent<selectDificultad>().OnMouseUp();	
						break;
							
						case("contenedorModo"):
							transform.Find(selected).GetComponent<selectModo>().OnMouseUp();
						break;
						
						case("worldmap"):
							transform.Find(selected).GetComponent<controlaWorldMap>().OnMouseUp();
						break;
						
						case("hudTryAgain"):
							transform.Find(selected).GetComponent<selectRetry>().OnMouseUp();
						break;
						
						case("hudPause"):
							transform.Find(selected).GetComponent<selectPause>().OnMouseUp();
						break;
						
						case("creditos"):
							transform.Find(selected).GetComponent<controlaCredits>().OnMouseUp();
						break;
						
						// quickPlay entries are triggered through OnMouseDrag rather than
						// OnMouseUp.
						case("quickPlay"):
							transform.Find(selected).GetComponent<controlaquick>().OnMouseDrag();
						break;
						
						case("mensajenGame"):
						case("mensajenoData"):
							transform.Find(selected).GetComponent<controlaNewGame>().OnMouseUp();
						break;
						}
					// Set only after an activation, so holding the key triggers once; the release
					// check below clears it.
					staticMenu.apretada=true;
					}
				}
				// Accumulates time on every frame in which this container is active and no press
				// is pending.
				staticMenu.tiempo+=Time.smoothDeltaTime;
			}
		}
		
		// Checked outside the activo test, so the flag is cleared even if this container was
		// deactivated while the key was held.
		if(Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.JoystickButton0))
		{
			staticMenu.apretada=false;
		}
	}
}
