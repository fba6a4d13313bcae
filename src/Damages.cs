/*
 * Tracks the damage bars and the player's gun during play, and ends the game when a bar's width
 * reaches zero. In mode 1, hitting the criminal moves both bars and hitting listed buildings or
 * vehicles moves the police bar. A gun also fires bursts that move the criminal bar by proximity;
 * the criminal bar reaching zero wins and the police bar reaching zero loses. In mode 2 only the
 * police bar is used, and each listed crash moves it by a fixed step.
 */
using UnityEngine;
using MadLevelManager;

public class Damages : MonoBehaviour{
	
	/// <summary>
	/// Copied each Update from the police bar so EndGame can rate damage as a fraction of the
	/// starting width.
	/// </summary>
	public static float eg_police_damage_width;
	public static float eg_start_police_damage_width;
	public GameObject particle;
	public GameObject crash_sound;
	
	public GUIStyle criminal_damage;
	public GUIStyle police_damage;
	
	public GUIStyle gun;
	public GUIStyle gun_j;
	
	
	Rect rect_criminal_damage;
	Rect rect_police_damage;
	
	Rect rect_gun;
	
	public float damage_width;
	public float damage_height;
	
	public float gun_width;
	public float gun_height;
	
	int mag_num = 10;
	/// <summary>
	/// Rounds in the gun: counts down from 30 to 0 while firing, then back up one at a time while
	/// reloading.
	/// </summary>
	int jarj = 30;
	
	GameObject criminal;
	GameObject audio_gun;
	
	bool criminal_find;
	
	/// <summary>
	/// gun_mode marks a firing-and-reloading cycle in progress, which hides the gun button;
	/// gun_state allows shots and is cleared when the rounds run out.
	/// </summary>
	bool gun_mode;
	float bullet_time;
	
	float r_jarj_time;
	bool r_jarj_state;
	
	bool gun_state;
	
	void Start ()
	{
		eg_police_damage_width = 0.0f;
		float wRatio = Screen.width/StartMenu.scrWidth;float hRatio = Screen.height/StartMenu.scrHeight;
        // Both ratios become the larger one, so bars and the gun button scale uniformly with the
        // screen.
        if(hRatio > wRatio){ wRatio = hRatio;}else{hRatio = wRatio;}
		
		// Bars stack down the right edge: the criminal bar one damage_height below the top row and
		// the police bar two heights below, with small gaps scaled by the ratio.
		rect_criminal_damage = new Rect (Screen.width - 10.0f - 5.0f - gun_width*wRatio, 10.0f + 9.0f*wRatio + damage_height*wRatio, damage_width*wRatio, damage_height*hRatio);
		
		rect_police_damage = new Rect (Screen.width - 10.0f - 5.0f - gun_width*wRatio, 10.0f + 11.0f*wRatio + damage_height*2*wRatio, damage_width*wRatio, damage_height*hRatio);
		
		rect_gun = new Rect(Screen.width - 10 - gun_width*wRatio, 10 + (Screen.height/2), gun_width*wRatio, gun_height*hRatio);
		
		audio_gun = GameObject.Find("Audio_Gun");
		
		gun_j.fontSize = (int)(gun_j.fontSize * wRatio);
		
		gun_j.contentOffset = new Vector2((int)(gun_j.contentOffset.x * wRatio),(int)(gun_j.contentOffset.y * wRatio));
		
		// Saved after layout so EndGame can divide the final width by it.
		eg_start_police_damage_width = rect_police_damage.width;
	}
	
	void Update () 
	{
		eg_police_damage_width = rect_police_damage.width;
		if(GameControls.game_mode_s == 2){
		// A width at or above zero is clamped to zero and treated as a full bar, which ends the
		// mode 2 game as failed.
		if(rect_police_damage.width >= 0.0f)
		{
			rect_police_damage.width = 0.0f;
		}}
		if(!GameControls.end_game_state){if(GameControls.game_mode_s == 2){
		if(rect_police_damage.width >= 0.0f)
		{
			GameControls.end_game_state = true;
			GameControls.complete_game = false;
		}}}
				if(GameControls.game_mode_s == 1) // normal
				{
		if(rect_criminal_damage.width >= 0.0f)
		{
			rect_criminal_damage.width = 0.0f;
		}
		if(rect_police_damage.width >= 0.0f)
		{
			rect_police_damage.width = 0.0f;
		}
		
		
		// Looked up on each mode 1 frame until found, as the criminal may spawn after this runs.
		if(!criminal_find)
		{
		criminal = GameObject.Find("criminal");
		criminal_find = criminal != null;
		}
				// The criminal check runs first, so if both bars reach zero on the same frame the
				// game ends as completed.
				if(!GameControls.end_game_state)
				{
		if(rect_criminal_damage.width >= 0.0f)
		{
			GameControls.end_game_state = true;
			GameControls.complete_game = true;
		}
				}
				if(!GameControls.end_game_state)
				{
		if(rect_police_damage.width >= 0.0f)
		{
			GameControls.end_game_state = true;
			GameControls.complete_game = false;
		}
				}
		
		// bullet_time counts up every frame, even when not firing, so the first shot of a burst
		// fires at once.
		bullet_time += Time.deltaTime;
		if(gun_state && gun_mode)
		{
		if(jarj > 0)
		{
		// Shots are spaced at least 1/15 s apart, so a full 30-round magazine empties in about two
		// seconds.
		if(bullet_time >= (1f/15f))
		{
			jarj--;
			bullet_time = 0.0f;
			float jarak = 0f;
			try{
				jarak = Mathf.Sqrt(
				(Mathf.Pow((Mathf.Abs(transform.position.x-criminal.transform.position.x)),2)) + 
				(Mathf.Pow((Mathf.Abs(transform.position.z-criminal.transform.position.z)),2))
				);
				
			}catch{}
			
			// Closer shots do more: at 10 units with a crim_damage_c of 5, the criminal bar moves
			// by (25-10)/5 = 3; at 25 units or more it is unchanged.
			if(jarak < 25f)
			{
				rect_criminal_damage.width += (25f-jarak)/LevelControls.crim_damage_c;
			}
			
			GameObject par = (GameObject)Instantiate(particle);
			par.SetActive(true);
			// The hit effect spawns at the criminal with a random offset of 0 or 1 on x and 1 or 2
			// on y, since integer Random.Range excludes its maximum.
			par.transform.position = new Vector3(
			criminal.transform.position.x + Random.Range(0,2),
			criminal.transform.position.y + Random.Range(1,3),
			criminal.transform.position.z);
		}
		}
		}
		// Running out stops firing and starts reloading; gun_mode stays set, so the button stays
		// hidden.
		if(jarj <= 0)
		{
			r_jarj_state = true;
			gun_state = false;
		}
		
		r_jarj_time += Time.deltaTime;
		if(r_jarj_state)
		{
			if(r_jarj_time >= LevelControls.jarj_time_c)
			{
				jarj++;
				r_jarj_time = 0f;
			}
		}
		if(jarj >= 30 && gun_mode)
		{
			r_jarj_state = false;
			gun_mode = false;
		}
				}
		
		

	}
	
	
	void OnGUI () 
	{		
				if(GameControls.game_mode_s == 1) // normal
				{
		if(GUI.Button(rect_criminal_damage, string.Empty,criminal_damage ))
		{
		}
		if(GUI.Button(rect_police_damage, string.Empty, police_damage ))
		{
		}
		

		// The label and button share rect_gun, and the button is drawn only when no cycle is
		// running, so the round count stays visible while firing or reloading.
		GUI.Label(rect_gun,jarj + string.Empty, gun_j);
		if(!gun_mode){if(GUI.Button(rect_gun, string.Empty,gun ))
		{
			if(!gun_mode){gun_mode=true;gun_state=true;audio_gun.audio.Stop();audio_gun.audio.Play();
					}
		}}
				}
				if(GameControls.game_mode_s == 2) // parking
				{
		if(GUI.Button(rect_police_damage, string.Empty, police_damage ))
		{
		}
				}
	}
	
	/// <summary>
	/// Colliders are matched by exact object name, including the (Clone) suffix Unity gives
	/// instantiated copies.
	/// </summary>
	void OnCollisionEnter(Collision col){
		if(GameControls.game_mode_s == 1)
		{if(col.gameObject.name == "criminal"){
			// Bar changes are truncated to whole units; for example, at speed 50 the criminal bar
			// moves by 7 and, with a police_damage_c of 10, the police bar moves by 5.
			rect_criminal_damage.width += (int)(CarController.my_speed/7f);
			
			rect_police_damage.width += (int)(CarController.my_speed/LevelControls.police_damage_c);
			GameObject par = (GameObject)Instantiate(particle);
			par.SetActive(true);
			par.transform.position = new Vector3(
			criminal.transform.position.x + Random.Range(0,2),
			criminal.transform.position.y + Random.Range(1,3),
			criminal.transform.position.z);
			
			GameObject par2 = (GameObject)Instantiate(particle);
			par2.SetActive(true);
			par2.transform.position = new Vector3(
			transform.position.x + Random.Range(0,2),
			transform.position.y + 1f,
			transform.position.z);
			
			// The crash sound is not restarted while it is still playing, so rapid collisions do
			// not stack it.
			if(!crash_sound.audio.isPlaying)
				crash_sound.audio.Play();
		}}
		
		if(GameControls.game_mode_s == 1)
		{
		if(col.gameObject.name == "Building_House_03" || col.gameObject.name == "Building_House_02" ||
			col.gameObject.name == "Building_House_01_Blue" || col.gameObject.name == "Building_FireStation" ||
			col.gameObject.name == "Building_Gazebo" || col.gameObject.name == "Building_Hospital" ||
			col.gameObject.name == "Building_PoliceStation" || col.gameObject.name == "Building_Snackbar" || col.gameObject.name == "Building_TaxiStation")
		{
			rect_police_damage.width += (int)((CarController.my_speed/LevelControls.police_damage_c));
			
			GameObject par2 = (GameObject)Instantiate(particle);
			par2.SetActive(true);
			par2.transform.position = new Vector3(
			transform.position.x + Random.Range(0,2),
			transform.position.y + 1f,
			transform.position.z);
			
			if(!crash_sound.audio.isPlaying)
				crash_sound.audio.Play();
		}
		}
		if(GameControls.game_mode_s == 1)
		{
		if(col.gameObject.name == "ET_CAR_Vehicle_Car_01_Black(Clone)" || col.gameObject.name == "ParkingCar" ||
			col.gameObject.name == "Sign_Park" || col.gameObject.name == "ET_CAR_Vehicle_Car_01_Blue(Clone)" ||
			col.gameObject.name == "ET_CAR_Vehicle_Car_01_Red(Clone)" || col.gameObject.name == "ET_CAR_Vehicle_FireTruck(Clone)" ||
			col.gameObject.name == "ET_CAR_Vehicle_IceTruck(Clone)" || col.gameObject.name == "ET_CAR_Vehicle_PoliceCar(Clone)" ||
			col.gameObject.name == "ET_CAR_Vehicle_Taxi(Clone)" || col.gameObject.name == "ET_CAR_Vehicle_Truck(Clone)")
		{
			rect_police_damage.width += (int)((CarController.my_speed/LevelControls.police_damage_c));
			
			GameObject par2 = (GameObject)Instantiate(particle);
			par2.SetActive(true);
			par2.transform.position = new Vector3(
			transform.position.x + Random.Range(0,2),
			transform.position.y + 1f,
			transform.position.z);
			
			if(!crash_sound.audio.isPlaying)
				crash_sound.audio.Play();
		}
		}
		
		if(GameControls.game_mode_s == 2) // parking
		{
		if(col.gameObject.name == "Building_House_03" || col.gameObject.name == "Building_House_02" ||
			col.gameObject.name == "Building_House_01_Blue" || col.gameObject.name == "Building_FireStation" ||
			col.gameObject.name == "Building_Gazebo" || col.gameObject.name == "Building_Hospital" ||
			col.gameObject.name == "Building_PoliceStation" || col.gameObject.name == "Building_Snackbar" || col.gameObject.name == "Building_TaxiStation")
		{			
			// Each mode 2 crash moves the bar by a fixed step derived from its starting width. For
			// example, from -100 a crash adds 60, so the bar goes to -40 and the second crash
			// reaches zero and ends the game.
			rect_police_damage.width += -(eg_start_police_damage_width/2.0f - 10.0f);			
			
			GameObject par2 = (GameObject)Instantiate(particle);
			par2.SetActive(true);
			par2.transform.position = new Vector3(
			transform.position.x + Random.Range(0,2),
			transform.position.y + 1f,
			transform.position.z);
			
			if(!crash_sound.audio.isPlaying)
				crash_sound.audio.Play();
		}}
		if(GameControls.game_mode_s == 2)
		{
		if(col.gameObject.name == "ET_CAR_Vehicle_Car_01_Black(Clone)" || col.gameObject.name == "ParkingCar" ||
			col.gameObject.name == "Sign_Park" || col.gameObject.name == "ET_CAR_Vehicle_Car_01_Blue(Clone)" ||
			col.gameObject.name == "ET_CAR_Vehicle_Car_01_Red(Clone)" || col.gameObject.name == "ET_CAR_Vehicle_FireTruck(Clone)" ||
			col.gameObject.name == "ET_CAR_Vehicle_IceTruck(Clone)" || col.gameObject.name == "ET_CAR_Vehicle_PoliceCar(Clone)" ||
			col.gameObject.name == "ET_CAR_Vehicle_Taxi(Clone)" || col.gameObject.name == "ET_CAR_Vehicle_Truck(Clone)")
		{			
			rect_police_damage.width += -(eg_start_police_damage_width/2.0f - 10.0f);
			
			GameObject par2 = (GameObject)Instantiate(particle);
			par2.SetActive(true);
			par2.transform.position = new Vector3(
			transform.position.x + Random.Range(0,2),
			transform.position.y + 1f,
			transform.position.z);
			
			if(!crash_sound.audio.isPlaying)
				crash_sound.audio.Play();
		}
		}
	}
}
