/*
 * In mode 1, after a half-second wait, moves this marker over the object named criminal on x and z
 * while keeping its own height; in any other mode it destroys itself.
 */
using UnityEngine;
using MadLevelManager;

public class CriminalPtr : MonoBehaviour {
	
	GameObject criminal;
	bool find;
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
		transform.position = new Vector3(criminal.transform.position.x,transform.position.y,criminal.transform.position.z);	
		}
		}catch{}
		}
		else // free and parking mode
		{
			Destroy(gameObject);
		}
	}
}
