/*
 * Runs a character preview scene. Start sets a default pose: the car door is closed, every hand
 * prop is hidden and the frog loops breath1. Each frame, OnGUI draws a grid of buttons, and each
 * click switches prop GameObjects on or off and cross-fades the frog's legacy Animation to a named
 * clip. Buttons that pick a held-item pose first hide all the other hand props, so only that
 * pose's props show. Walk, run, jump and die change only the animation, while shades, cap and door
 * toggle on their own.
 */
using UnityEngine;

public class characterButton : MonoBehaviour {
	
	/// <summary>
	/// The frog needs a legacy Animation component whose clips match the names passed to CrossFade;
	/// every other field is only switched on or off.
	/// </summary>
	public GameObject frog;
	public GameObject policecap;
	public GameObject sunglass;
	public GameObject lasergunleft;
	public GameObject lasergunright;
	public GameObject donuthold;
	public GameObject coffeehold;
	public GameObject gunhold;
	public GameObject badgehold;
	public GameObject cardoorclose;
	public GameObject cardooropen;

	private Rect FpsRect;
	private string frpString;
	
	/// <summary>
	/// Start hides the same props as NORMAL and also closes the door, but it leaves sunglass and
	/// policecap as they were placed in the scene.
	/// </summary>
	void Start () {
		cardoorclose.SetActive(true);
		cardooropen.SetActive(false);
		lasergunleft.SetActive(false);
		lasergunright.SetActive(false);
		donuthold.SetActive(false);
		coffeehold.SetActive(false);
		gunhold.SetActive(false);
		badgehold.SetActive(false);
		// wrapMode is set before each CrossFade so the chosen clip either loops or plays once.
		frog.animation.wrapMode = WrapMode.Loop;
		frog.animation.CrossFade("breath1");
	}
	
	void OnGUI () {
		// GUI.Button returns true only for the click event, so each branch runs once per click.
		// Rects are x, y, width and height in pixels from the top left, with one row at y 20 and a
		// second at y 65.
		if( GUI.Button(new Rect(20,20, 70, 40),"NORMAL")) {
			lasergunleft.SetActive(false);
			lasergunright.SetActive(false);
			donuthold.SetActive(false);
			coffeehold.SetActive(false);
			badgehold.SetActive(false);
			gunhold.SetActive(false);
			frog.animation.wrapMode = WrapMode.Loop;
			frog.animation.CrossFade("breath1");
		}
		
		if( GUI.Button(new Rect(90,20, 70, 40),"BADGE")) {
			lasergunleft.SetActive(false);
			lasergunright.SetActive(false);
			donuthold.SetActive(false);
			coffeehold.SetActive(false);
			gunhold.SetActive(false);
			badgehold.SetActive(true);
			frog.animation.wrapMode = WrapMode.Loop;
			frog.animation.CrossFade("badge");
		}
		
		if( GUI.Button(new Rect(160,20, 70, 40),"GUN")) {
			lasergunleft.SetActive(false);
			lasergunright.SetActive(false);
			donuthold.SetActive(false);
			coffeehold.SetActive(false);
			badgehold.SetActive(false);
			gunhold.SetActive(true);
			frog.animation.wrapMode = WrapMode.Loop;
			frog.animation.CrossFade("gunhold");
		}
		
		if( GUI.Button(new Rect(230,20, 70, 40),"DONUT")) {
			lasergunleft.SetActive(false);
			lasergunright.SetActive(false);
			badgehold.SetActive(false);
			gunhold.SetActive(false);
			// This is the only pose that shows two different props together.
			donuthold.SetActive(true);
			coffeehold.SetActive(true);
			frog.animation.wrapMode = WrapMode.Loop;
			frog.animation.CrossFade("coffeedonut");
		}
		
		if( GUI.Button(new Rect(300,20, 70, 40),"LASER")) {
			badgehold.SetActive(false);
			gunhold.SetActive(false);
			donuthold.SetActive(false);
			coffeehold.SetActive(false);
			lasergunleft.SetActive(true);
			lasergunright.SetActive(true);
			frog.animation.wrapMode = WrapMode.Loop;
			frog.animation.CrossFade("laser");
		}
		
		// No props change here, so pressing LASER and then WALK keeps both laser guns visible.
		if( GUI.Button(new Rect(390,20, 70, 40),"WALK")) {
			frog.animation.wrapMode = WrapMode.Loop;
			frog.animation.CrossFade("walk");
		}
		
		if( GUI.Button(new Rect(460,20, 70, 40),"RUN")) {
			frog.animation.wrapMode = WrapMode.Loop;
			frog.animation.CrossFade("run");
		}
		
		if( GUI.Button(new Rect(560,20, 120, 40),"SHADES ON")) {
			sunglass.SetActive(true);
		}
		
		if( GUI.Button(new Rect(680,20, 120, 40),"SHADES OFF")) {
			sunglass.SetActive(false);
		}
		
		if( GUI.Button(new Rect(850,20, 140, 40),"CAR DOOR OPEN")) {
			// The open and closed door objects are always set opposite to each other.
			cardooropen.SetActive(true);
			cardoorclose.SetActive(false);
		}
		
		if( GUI.Button(new Rect(850,80, 140, 40),"CAR DOOR CLOSE")) {
			cardoorclose.SetActive(true);
			cardooropen.SetActive(false);
		}
		
		if( GUI.Button(new Rect(20,65, 70, 40),"CAP ON")) {
			policecap.SetActive(true);
		}
		
		if( GUI.Button(new Rect(90,65, 70, 40),"CAP OFF")) {
			policecap.SetActive(false);
		}

		if( GUI.Button(new Rect(160,65, 70, 40),"JUMP")) {
			// Once plays the clip a single time instead of looping it.
			frog.animation.wrapMode = WrapMode.Once;
			frog.animation.CrossFade("jump");
		}

		if( GUI.Button(new Rect(230,65, 120, 40),"GUN SHOT")) {
			lasergunleft.SetActive(false);
			lasergunright.SetActive(false);
			donuthold.SetActive(false);
			coffeehold.SetActive(false);
			badgehold.SetActive(false);
			gunhold.SetActive(true);
			frog.animation.wrapMode = WrapMode.Loop;
			frog.animation.CrossFade("gunshot");
		}
		
		if( GUI.Button(new Rect(360,65, 120, 40),"LASER SHOT")) {
			lasergunleft.SetActive(true);
			lasergunright.SetActive(true);
			donuthold.SetActive(false);
			coffeehold.SetActive(false);
			badgehold.SetActive(false);
			gunhold.SetActive(false);
			frog.animation.wrapMode = WrapMode.Once;
			frog.animation.CrossFade("lasershot");
		}
		
		if( GUI.Button(new Rect(490,65, 70, 40),"DIE")) {
			frog.animation.wrapMode = WrapMode.Once;
			frog.animation.CrossFade("die");
		}
		
		if( GUI.Button(new Rect(870,300, 120, 40),"Ver 1.2")) {
		}
	}
	
	void Update () {
		// GetKeyDown is true only on the frame the key goes down.
		if ( Input.GetKeyDown(KeyCode.Escape)) { Application.Quit(); }
	}
}
