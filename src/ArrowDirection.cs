/*
 * Points this object at the current mode's target while keeping only its yaw plus a fixed pitch
 * rotx: the object named criminal in mode 1 and the park object in mode 2. In mode 3 it
 * deactivates itself.
 */
using UnityEngine;
using MadLevelManager;

public class ArrowDirection : MonoBehaviour {	
	GameObject criminal;
	public GameObject park;
	public GameObject car;
	bool find;
	public float rotx;
	float criminal_found_time = 0.5f;
	
	void Start () {
	
	}
	
	void Update ()
	{
		if(GameControls.game_mode_s == 1) // normal
		{
			try{
		criminal_found_time -= Time.deltaTime;
		if(criminal_found_time <= 0 && !find)
		{
			criminal = GameObject.Find("criminal");
			find = true;
		}
		if(find)
		{
		transform.LookAt(criminal.transform.position);
		// LookAt would tilt toward the target, so rebuilding the rotation from its yaw alone keeps
		// the arrow level apart from rotx.
		transform.rotation = Quaternion.Euler(rotx,transform.rotation.eulerAngles.y, 0f);	
		}
		}catch{}
		}
		
		
		if(GameControls.game_mode_s == 2) // parking
		{
			try{
				
				transform.LookAt(park.transform.position);
				transform.rotation = Quaternion.Euler(rotx,transform.rotation.eulerAngles.y, 0f);	
		
		}catch{}
		}
		
		if(GameControls.game_mode_s == 3) // free mode
		{
			gameObject.SetActive(false);
		}
		
	}
}
