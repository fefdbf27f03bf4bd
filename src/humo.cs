/*
 * Plays a smoke puff for the object it sits on. Index starts at 100, so nothing shows until
 * disparar sets it to 0. Update then advances index about once per frame at 60 fps. While index is
 * 0 to 19 it turns on the "particulas" emitter and shows frame humo[(int)index]. After that it
 * holds frame 19, and once index passes 60 it stops emitting.
 */
using UnityEngine;

public class humo : MonoBehaviour {
	public float index=100;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	void disparar() {
		index=0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (index<=19) {
		transform.Find("particulas").GetComponent<ParticleEmitter>().emit=true;
		transform.renderer.material.mainTexture=staticMenu.humo[(int)index];
			
				// Uses the object named "dr" plus this object's name; if its animation has
				// stopped, idle restarts and the gift cube and its inner part get one shared
				// random texture and are shown.
				if (!GameObject.Find("dr"+this.name).GetComponent<Animation>().isPlaying) {
					GameObject.Find("dr"+this.name).GetComponent<Animation>().Play("idle");
					// Random.Range with ints excludes the upper bound, so numCubo is 1 to 7.
					int numCubo=Random.Range(1,8);
				GameObject.Find("dr"+this.name).transform.Find("Dummy001").transform.Find("Dummy002").transform.Find("regalocubo").transform.renderer.material.mainTexture=Resources.Load("REGALOSTEXTURAS/cubo"+numCubo.ToString()) as Texture;
				GameObject.Find("dr"+this.name).transform.Find("Dummy001").transform.Find("Dummy002").transform.Find("regalocubo").transform.Find("rosacubo").transform.renderer.material.mainTexture=Resources.Load("REGALOSTEXTURAS/cubo"+numCubo.ToString()) as Texture;
				GameObject.Find("dr"+this.name).transform.Find("Dummy001").transform.Find("Dummy002").transform.Find("regalocubo").transform.renderer.enabled=true;
				GameObject.Find("dr"+this.name).transform.Find("Dummy001").transform.Find("Dummy002").transform.Find("regalocubo").transform.Find("rosacubo").transform.renderer.enabled=true;
				}
		} else {
			transform.renderer.material.mainTexture=staticMenu.humo[19];
		}

		if (index>60) {
			transform.Find("particulas").GetComponent<ParticleEmitter>().emit=false;
		}
	// Time.smoothDeltaTime*60 makes index track frames at 60 fps, so the 20 smoke frames last
	// about a third of a second.
	index+=Time.smoothDeltaTime*60;
	}
}
