/*
 * Reads the current level's colon-separated settings into statics for other scripts. Modes 1 and 2
 * take the time and police damage. Mode 1 also reads criminal settings, enables spawning on one
 * path object and places the car.
 */
using UnityEngine;
using System.Globalization;

public class LevelControls : MonoBehaviour {
	public string[] levels; //time:jarj_time:crim_damage:police_damage:spawn_crim_ccp:car_x:car_z:car_rot_y - level 1
	public static float game_time_c;
	public static float jarj_time_c;
	public static float police_damage_c;
	public static float crim_damage_c;
	private int spawn_crim_ccp = 50;
	
	public static float car_x;
	public static float car_z;
	public static float car_rot_y;
	
	// Use this for initialization
	void Start () {
		string[] levelData;
		
		// current_level 1 reads levels[0]; a string with too few fields makes the indexed reads
		// below throw.
		levelData = levels[GameControls.current_level-1].Split(':');
		if (GameControls.game_mode_s == 1 || GameControls.game_mode_s == 2){		
			// The invariant culture makes "1.5" parse the same on any device locale.
			game_time_c = float.Parse(levelData[0], CultureInfo.InvariantCulture);
			police_damage_c = float.Parse(levelData[3], CultureInfo.InvariantCulture);
		}
		if (GameControls.game_mode_s == 1){
			jarj_time_c = float.Parse(levelData[1], CultureInfo.InvariantCulture);
			crim_damage_c = float.Parse(levelData[2], CultureInfo.InvariantCulture);
			spawn_crim_ccp = int.Parse(levelData[4]);
			// The object name is built by plain concatenation, so 3 gives "PD03" and 12 gives
			// "PD012".
			CCP crim_path = GameObject.Find("PD0" + spawn_crim_ccp).GetComponent<CCP>();
			crim_path.spawn_criminal = true;
			
			car_x = float.Parse(levelData[5], CultureInfo.InvariantCulture);
			car_z = float.Parse(levelData[6], CultureInfo.InvariantCulture);
			car_rot_y = float.Parse(levelData[7], CultureInfo.InvariantCulture);
			
			
			// Only X and Z come from the data; the car keeps its current height.
			GameObject.Find("Car").transform.position = new Vector3(car_x,GameObject.Find("Car").transform.position.y,car_z);
			// Only the Y rotation is replaced; X and Z Euler angles are kept.
			GameObject.Find("Car").transform.rotation = Quaternion.Euler(GameObject.Find("Car").transform.rotation.eulerAngles.x,
																		car_rot_y,
																		GameObject.Find("Car").transform.rotation.eulerAngles.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
