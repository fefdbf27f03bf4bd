/*
 * Global static state for one song session: per-note tracking arrays, animation frame tables,
 * audio clips, and score, combo, energy and star-power counters. inicializar resets the per-song
 * values and sizes the note arrays. It reads dificultad and rockstar, so both must be set before
 * it runs. cargaTexturas fills the frame tables from Resources and then calls cargaCanciones for
 * the sounds. All texture and clip tables are 1-based: index 0 is left null.
 */
using UnityEngine;

static class staticVars {

	public static int dificultad;
	/// <summary>
	/// Per-note arrays are sized 600 by inicializar, so note indices run 0 to 599.
	/// </summary>
	public static int[] colision;
	public static int[] numLineas;
	public static bool[] notaCreada;
	public static bool[] cambiada;
	/// <summary>
	/// The second dimension (50) is indexed per line segment within a note.
	/// </summary>
	public static bool[,] lineaCambiada;
	
	public static bool[] perdida;
	public static bool[] notaLargaPerdida;
	public static bool[] seVe;
	
	public static float zonaMaxZ;
	
	public static float zonaMinZ;
	public static bool[] tiempoPressOcupado;
	public static int totalNotas=0;
	public static int inicioNotas=0;
	public static float tolerancia;
	public static int totalLineas=0;
	public static int inicioLineas=0;
	/// <summary>
	/// Holds 600 rows of 5 float values per note.
	/// </summary>
	public static float[,] notasArgs;
	public static float[] largoIni;
	public static int[] indexTextura;
	public static bool[] botonObligatorio;
	
	public static bool[,] lineaLuz;
	
	
	/// <summary>
	/// Frame tables are indexed [color, frame]. Per-color tables use colors 1 to 6, and single-set
	/// tables use row 1 only.
	/// </summary>
	public static Texture[,] texturasLineas;
	public static Texture[,] texturasBrillos;
	public static Texture[,] texturasPress;
	public static Texture[,] texturasFranjas;
	public static Texture[,] texturasJuntaStar;
	public static Texture[,] texturasEnergia;
	public static Texture[,] texturasNumeros;
	public static Texture[,] texturasStarPower;
	public static Texture[,] texturasGoodMiss;
	
	public static Texture[,] texturasParticulas1;
	public static Texture[,] texturasParticulas2;
	public static Texture[,] texturasParticulas3;
	
	public static Texture[,] texturasStarReady;
	public static Texture[,] texturasEnergyRefill;
	public static int goodOrMiss=0;
	public static int[] botonesSoltados;
	public static int[] botonesApretados;
	public static int[] botonesExcepciones;
	public static int indexEnergia=0;
	public static float[] scoreCanciones;
	
	public static int conteoNotasTotales=0;
	public static int conteoNotasApretadas=0;
	public static float guitarTextureScale;
	public static int conteoNotasMiss=0;
	public static float factorDelay;
	public static int restaVida=0;
	public static int finCancion=0;
	public static int numCancion=0;
	public static bool rockstar=false;
	public static bool enPress=false;
	
	 
	public static KeyCode starPowerKey;
	public static string starPowerKeyG;
	public static bool starPowerReady=false;
	public static bool quitaStarPower=false;
	public static bool quitaStarPower2=false;
	public static bool quitaStarPower3=false;
	
	
	public static float camaraX;
	public static float camaraY;
	public static float camaraZ;
	
	public static float hudPlano1X;
	public static float hudPlano2X;
	public static float hudMedallaZ;
	public static float hudMedallaY;
	public static float posPanelesXp;
	public static float posPanelesXt;
    public static float posSacaPanelesX;
	
	public static float acurracy=0;
	
	public static bool alFinal=false;
	public static float scoreTotal=0;
	public static int streakTotal=0;
	public static int pelotasTotal=0;
	public static int apretadasBuenasTotales=0;
	public static int apretadasMalasTotales=0;
	
	public static AudioClip[] canciones;
	public static AudioClip[] missS;
	
	public static AudioClip starReadyS;
	
	
	 /// <summary>
	 /// Combo starts at 1 as a multiplier; streak and maxStreak start at 0.
	 /// </summary>
	 public static int combo=1,streak=0,maxStreak=0;
	 public static float score=0;
	
	
	
	 public static int indexGoodOrMissTextura=1;
	public static bool apareceGoodMiss=false;
	
	/// <summary>
	/// Energy starts each song at 28.
	/// </summary>
	public static int energia=28;
	
	public static bool pauseGame=false;
    public static bool enStarPower=false;

	public static bool terminarStarPower=false;
	public static int cicloCancion=1;
	public static int reintentos=0;
	
	public static bool reiniciar=true;
	
	public static int aumentaPelota=0;
	
	public static bool apareceStarReady=false;
	public static bool starReadyMostrado=false;
	
	
	
	public static bool comboMensajeVisto=false;
	
	public static bool comboMensajeMostrar=false;
	
	/// <summary>
	/// Twenty slots; inicializar fills 1 to 15 and leaves 0 and 16 to 19 null.
	/// </summary>
	public static string[] nombreCanciones=new string[20];
	
	
	// start logic 
	public static void inicializar() {
		
		nombreCanciones[1]="Hark the Herald";
		nombreCanciones[2]="Carol of the Bells";
		nombreCanciones[3]="March of the Nutcracker";
		nombreCanciones[4]="Silent Night";
		nombreCanciones[5]="God Rest Ye Gentlemen";
		nombreCanciones[6]="Santas Journey Begins";
       	nombreCanciones[7]="We wish you a Merry Christmas";
       	nombreCanciones[8]="Jingle Bells";
       	// Slots 9 to 15 repeat the title from slot 1.
       	nombreCanciones[9]="Hark the Herald";
        nombreCanciones[10]="Hark the Herald";
        nombreCanciones[11]="Hark the Herald";
       	nombreCanciones[12]="Hark the Herald";
       	nombreCanciones[13]="Hark the Herald";
       	nombreCanciones[14]="Hark the Herald";
       	nombreCanciones[15]="Hark the Herald";

	
		
		cicloCancion=1;
		enStarPower=false;
		reintentos=0;
		finCancion=0;
		hudPlano1X=0.01492284f;
		hudPlano2X=-0.4241249f;
		hudMedallaZ=1.47f;
		hudMedallaY=0.2190402f;
		posPanelesXt=-0.047f;
		posPanelesXp=0.0815f;
		posSacaPanelesX=-3.000061f;
		
		aumentaPelota=0;
		
		acurracy=0;
		enPress=false;
		alFinal=false;
		
		camaraX=-0.0004956619f;
		camaraY=0.6602402f;
		camaraZ=2.751262f;

		
		// The star power keyboard key and joystick button come from staticMenu, using the rockstar
		// set when rockstar is true.
		if (!staticVars.rockstar) {
			starPowerKey=staticMenu.sp;
			starPowerKeyG=staticMenu.jsp;	
		} else {
			starPowerKey=staticMenu.rsp;
			starPowerKeyG=staticMenu.jrsp;		
		}
		
		starPowerReady=false;
		
		quitaStarPower=false;
		quitaStarPower2=false;
		quitaStarPower3=false;
		
		// Only difficulties 1, 2 and 3 set these values. Any other value leaves factorDelay,
		// guitarTextureScale and restaVida as they were from earlier calls, or 0 before any.
		switch (dificultad) {
			
			case 1:
					factorDelay=0.94f;
					guitarTextureScale=0.75f;
					restaVida=1;
		
		
			break;
			case 2:
					factorDelay=0.89f;
					guitarTextureScale=1;
					restaVida=2;
		
		
			break;
			case 3:
					factorDelay=0.92f;
					guitarTextureScale=1.25f;
				restaVida=3;
		
		
			break;
			
		}
		
		
		tolerancia=.3f;
		indexGoodOrMissTextura=1;
		apareceGoodMiss=false; 
		terminarStarPower=false;
		conteoNotasTotales=0;
		conteoNotasApretadas=0;
		conteoNotasMiss=0;
		combo=1;	  streak=0;  maxStreak=0;
		energia=28;
		score=0;  pauseGame=false;
		// The note arrays are newly allocated on every call. Any reference to an old array kept
		// elsewhere still points to the previous one.
		notasArgs=new float[600,5];
		zonaMinZ=0.75f;
		zonaMaxZ=1.24f;
		totalNotas=0;
		inicioNotas=0;
		totalLineas=0;
		inicioLineas=0;
		botonObligatorio=new bool[600];
		scoreCanciones=new float[15];
		indexTextura=new int[600];
		numLineas=new int[600]; 
		colision=new int[600];
		largoIni=new float[600];
		notaCreada=new bool[600];
		perdida=new bool[600];
		notaLargaPerdida=new bool[600];
		cambiada=new bool[600];
		tiempoPressOcupado=new bool[600];
		lineaCambiada=new bool[600,50];
		seVe=new bool[600];
		botonesSoltados=new int[600];
		botonesApretados=new int[600];
		botonesExcepciones=new int[600];
		lineaLuz=new bool[600,50];
		
		
		
		// seVe, indexTextura, numLineas and largoIni are not in this loop; they start at false or
		// 0 from allocation.
		for (var i = 0; i < 600;i++){
			colision[i]=0;
			botonObligatorio[i]=false;
			botonesSoltados[i]=0;
			botonesApretados[i]=0;
			botonesExcepciones[i]=0;
			tiempoPressOcupado[i]=false;
			notaCreada[i]=false;
			perdida[i]=false;
			cambiada[i]=false;
			notaLargaPerdida[i]=false;
			for (var j = 0; j < 50;j++) { 
		 		lineaLuz[i,j]=false;
		 		lineaCambiada[i,j]=false;  
			 
			}
		}  
	}
	/// <summary>
	/// Loads every animation frame by building Resources paths from a color name and a zero-padded
	/// frame number. The outer loop runs colors 1 to 6 and the inner loop frames 1 to 72. Each
	/// table takes only the frames in its own range, and single-set tables load only when i is 1.
	/// </summary>
	public static void cargaTexturas() {
		var i=0;
		
		  texturasLineas=new Texture[7, 60];
		texturasFranjas=new Texture[7, 13];
		texturasPress=new Texture[7, 19];
		texturasJuntaStar=new Texture[2, 30];
		texturasBrillos=new Texture[7,12];
		texturasEnergia=new Texture[2,31];
		texturasNumeros=new Texture[2,7];
		texturasStarPower=new Texture[2,20];
		texturasGoodMiss=new Texture[3, 11];
		
		texturasParticulas1=new Texture[7, 28];
		texturasParticulas2=new Texture[7, 28];
		texturasParticulas3=new Texture[7, 28];
		
		texturasStarReady=new Texture[2, 74];
		texturasEnergyRefill=new Texture[2, 23];
	// Color numbers map to folder names: 1 verde, 2 roja, 3 amarilla, 4 azul, 5 naranja, 6
	// celeste.
	for (i=1;i<=6;i++) {
			var color="";
			switch (i) {
				case 1:
				color="verde";
				
				break;
				case 2:
				color="roja";
				
				break;
				case 3:
				color="amarilla";
				
				break;
				case 4:
				color="azul";
				
				break;
				case 5:
				color="naranja";
				
				break;
				case 6:
				color="celeste";
				
				break;
				
			}
		for (var j = 1;j<=72;j++){
			// Star-ready frames 1 to 72 pad to four digits: j=5 gives "0005" and j=42 gives
			// "0042". Slot 73 stays null.
			if (i==1) {
					if (j<10) {
						
						texturasStarReady[i,j]=Resources.Load("Texturas/starpowerready/starpowready000"+j) as Texture;  
					} else {
						texturasStarReady[i,j]=Resources.Load("Texturas/starpowerready/starpowready00"+j) as Texture;
					}
			} 
			// Energy-refill frames 1 to 21, padded the same way.
			if (i==1 && j<=21) {
					if (j<10) {
						texturasEnergyRefill[i,j]=Resources.Load("Texturas/energyrefill/energy000"+j) as Texture;  
					} else {
						texturasEnergyRefill[i,j]=Resources.Load("Texturas/energyrefill/energy00"+j) as Texture;  
					}
			}
			
			//Texturas lineasNotas
			if (j<=59) {
			if (j<10) {
			texturasLineas[i,j]=Resources.Load("Texturas/lineasNotas/"+color+"/wave"+color+"000"+j) as Texture;
			} else 
				
			if (j<=58) {
			texturasLineas[i,j]=Resources.Load("Texturas/lineasNotas/"+color+"/wave"+color+"00"+j) as Texture;
			
			} else {
				// Frame 59 reuses the file for frame 58, so the last two slots show the same
				// image.
				texturasLineas[i,j]=Resources.Load("Texturas/lineasNotas/"+color+"/wave"+color+"00"+(j-1)) as Texture;
			}
			}
			//Texturas Particulas1
			if (j<=27) {
				// Frames 1 to 27 load for three particle sets, whose file names end in A, B and C.
				if (j<10) {
					texturasParticulas1[i,j]= Resources.Load("Texturas/particulas/"+color+"/1/particles"+color+"A000"+j) as Texture;
				
				} else {
					texturasParticulas1[i,j]= Resources.Load("Texturas/particulas/"+color+"/1/particles"+color+"A00"+j) as Texture;
				}
				if (j<10) {
					
					texturasParticulas2[i,j]= Resources.Load("Texturas/particulas/"+color+"/2/particles"+color+"B000"+j) as Texture;
				} else {
					texturasParticulas2[i,j]= Resources.Load("Texturas/particulas/"+color+"/2/particles"+color+"B00"+j) as Texture; 	
				}
				
				if (j<10) {
					texturasParticulas3[i,j]= Resources.Load("Texturas/particulas/"+color+"/3/particles"+color+"C000"+j) as Texture;
				} else {
					texturasParticulas3[i,j]= Resources.Load("Texturas/particulas/"+color+"/3/particles"+color+"C00"+j) as Texture; 	
				}
			
				
			}//Fin Particulas particulas1
		//Texturas Franjas
			if (j<=12) {
				// Light-stripe frames 1 to 12; explosion frames 1 to 11 load inside the same
				// range.
				if (j<10) {
					texturasFranjas[i,j]= Resources.Load("Texturas/lucesNotas/"+color+"/luz"+color+"000"+j) as Texture;
				
				} else {
					texturasFranjas[i,j]= Resources.Load("Texturas/lucesNotas/"+color+"/luz"+color+"00"+j) as Texture; 	
				}
			
				// Explosion frames are padded to four digits like the others: j=11 gives "0011".
				if (j<=11) {
					texturasBrillos[i,j]=Resources.Load("Texturas/explosion/"+color+"/explo"+color+(j<10 ? "000" : "00")+j) as Texture;
				}
				
			}//Ffanjas
//Texturas press
			  
		if (j<=18) {
				// Press-effect frames 1 to 18 come from a folder name containing spaces.
				if (j<10) {
					texturasPress[i,j]=Resources.Load("Texturas/efecto particulas nota press/"+color+"/fluid"+color+"000"+j) as Texture;
				} else {
					texturasPress[i,j]=Resources.Load("Texturas/efecto particulas nota press/"+color+"/fluid"+color+"00"+j) as Texture;
				}
			
				
				 
		}
		 
		 if (i==1) {
			 string textura="juntaStar";
			if (j<=29) {
				if (j<10) {
					// Frames 1 to 29 of one shared animation, stored in row 1.
					texturasJuntaStar[i,j]=Resources.Load("Texturas/"+textura+"/"+textura+"000"+j) as Texture;
				} else {
					texturasJuntaStar[i,j]=Resources.Load("Texturas/"+textura+"/"+textura+"00"+j) as Texture;
				}
				 
				
			
				
				 
		} 
		 }
		 
		  if (i==1) {
			 
			 string textura="energy";
			if (j<=29) {
				
					// Energy files are numbered from zero: j=1 loads "energy00", j=10 "energy09"
					// and j=11 "energy10".
					if (j<=10) {
					texturasEnergia[i,j]=Resources.Load("Texturas/"+textura+"/"+textura+"0"+(j-1)) as Texture;
				} else {
					texturasEnergia[i,j]=Resources.Load("Texturas/"+textura+"/"+textura+(j-1)) as Texture;
				}
				
			
				
				 
		}
		 }
		 
		  if (i==1) {
			 
			 string textura="numbers";
			 string text="n0";
			
				
				if (j<=6) {
				
				// Six number images, n01 to n06.
				texturasNumeros[i,j]=Resources.Load("Texturas/"+textura+"/"+text+j) as Texture;
		}
				
				
			
				
				 
		}
		 
		  if (i==1) {
			 
			 string textura="starpower";
			  
			
				 
			if (j<=19) {
				if (j<10) {
					// Star power frames 1 to 19 in row 1.
					texturasStarPower[i,j]=Resources.Load("Texturas/"+textura+"/"+textura+"000"+j) as Texture;
				} else {
					
					texturasStarPower[i,j]=Resources.Load("Texturas/"+textura+"/"+textura+"00"+j) as Texture;
					 
				}
			
				
				 
		}
		 }
		 
		 if (i<=2 && j<=10) {
			 	
				// Rows 1 and 2 reuse explosion frames 1 to 10 of the first two colors.
				texturasGoodMiss[i,j]=Resources.Load("Texturas/explosion/"+color+"/explo"+color+(j<10 ? "000" : "00")+j) as Texture;
				 
		}
		 
		 
		 
		 
		
		}
	}
		
	
		// Audio is loaded after all frame tables, so one cargaTexturas call prepares both images
		// and sounds.
		cargaCanciones();
		
	}
	
	/// <summary>
	/// Slots 1 to 5 of missS are filled. Of the 16 song slots, only 1 to 3 are loaded and the rest
	/// stay null, so any song index above 3 reads null.
	/// </summary>
	public static void cargaCanciones() {
		starReadyS= Resources.Load("sonidos/fever time rady") as AudioClip;
		missS=new AudioClip[6];
		missS[1]=Resources.Load("sonidos/miss1") as AudioClip;
		missS[2]=Resources.Load("sonidos/miss2") as AudioClip;
		missS[3]=Resources.Load("sonidos/miss3") as AudioClip;
		missS[4]=Resources.Load("sonidos/miss4") as AudioClip;
		missS[5]=Resources.Load("sonidos/miss5") as AudioClip;
		
		
		canciones=new AudioClip[16];
		
		 canciones[1]=Resources.Load("musicas/01 SILENT NIGHT SHORT") as AudioClip;
		canciones[2] = Resources.Load("musicas/02 Hark the Herald MP3") as AudioClip;
		canciones[3] = Resources.Load("musicas/03 JOY to the world") as AudioClip;
		
		
		

	
		
	}
}
