/*
 * Passes the body's trigger contacts to LugeControl: touching TrackGenerator, track or Terrain
 * (exact names) counts as a body collision, and EndOfTrack ends the run. Joint breaks are only
 * logged.
 */
using UnityEngine;

public class Ragdoll : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnJointBreak(float breakForce) {
		
		Debug.Log("A joint has just been broken!, force: " + breakForce);
		
	}

	void OnTriggerEnter(Collider collider) {
	
		if(collider.name == "TrackGenerator" || collider.name == "track" || collider.name == "Terrain"){

			LugeControl.GetInstance().BodyCollision();
		}
		if(collider.name == "EndOfTrack"){
			LugeControl.GetInstance().EndOfTrack();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
