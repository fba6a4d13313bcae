using UnityEngine;

/// <summary>
/// A point of the criminal's path. Once LevelControls sets spawn_criminal, it places one copy of
/// the criminal here, named "criminal" for the scripts that find it by that name.
/// </summary>
public class CCP : MonoBehaviour {

	public GameObject criminal;
	public bool spawn_criminal;
	bool spawned;

	void Update () {
		if(spawn_criminal && !spawned)
		{
			GameObject c = (GameObject)Instantiate(criminal);
			c.name = "criminal";
			c.transform.position = transform.position;
			c.SetActive(true);
			spawned = true;
		}
	}

}
