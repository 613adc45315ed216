/*
 * Turns the object about its own position every frame, unless mouse button 0 is held or, with no
 * click held, any touch is active.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

	bool getClick = false;
	float rotSpeed = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButtonDown(0)){
						rotSpeed = 0f;
						getClick = true;
				}

				if (Input.GetMouseButtonUp (0)) {
						getClick = false;
						rotSpeed = 1f;
				}

				// A held click overrides touch input, so touches only decide rotSpeed when no
				// click is active.
				if (!getClick) {
			if(Input.touchCount > 0){
				
				rotSpeed = 0f;
			}else{
				rotSpeed = 1f;
			}
				}

				// rotSpeed is the axis's Y component, not the rate: the angle stays one degree per
				// frame.
				Vector3 target = new Vector3 (0, rotSpeed, 0);
				gameObject.transform.RotateAround (gameObject.transform.position, target, 1f);
		}
}
