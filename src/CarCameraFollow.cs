/*
 * Keeps this camera distance behind the object named Car, easing its yaw and height toward the
 * car's each physics step and aiming it at the CameraFollow object. An on-screen square button
 * cycles through three views: low behind, high behind, and high facing the car from the front. The
 * view is driven by cameraHeightState and cameraState.
 */
using UnityEngine;
using MadLevelManager;

public class CarCameraFollow : MonoBehaviour {
		
    Transform car;
    Transform KameraTakip;
	
	
	
	public float distance = 6.57f;
	private float height = 3.35f;
	public float rotationDamping = 0.67f;
	public float heightDamping = 2f;
	public float zoomRatio = 0.5f;
	
	public Texture2D textureKamera;
	private float cCameraWidth = 90.0f;
	private float cCameraHeight = 90.0f;
	
	public float uheight;
	
    Vector3 rotationVector;
	
	bool cameraState;
	
	Rect cCameraPosition;	
	
	public GUIStyle gsCamera;
	/// <summary>
	/// Static, so the view choice is shared by every instance and kept across scene loads.
	/// </summary>
	static bool cameraHeightState = false;
	void Start () {
		
        float wRatio = Screen.width/StartMenu.scrWidth;float hRatio = Screen.height/StartMenu.scrHeight;
        // Both ratios take the larger value so the button stays square; for example, ratios of 2
        // and 1.5 both become 2.
        if(hRatio > wRatio){ wRatio = hRatio;}else{hRatio = wRatio;}
		
		cCameraPosition = new Rect(10.0f, 10.0f + cCameraHeight*wRatio + 5.0f, cCameraWidth*wRatio, cCameraHeight*hRatio);
		
        car = GameObject.Find("Car").transform;
        KameraTakip = GameObject.Find("CameraFollow").transform;
		gsCamera.normal.background = textureKamera;
	}

	void FixedUpdate () {
		float wantedAngle = car.eulerAngles.y;
        float wantedHeight = car.position.y + height;

        float myAngle = transform.eulerAngles.y;
		
		if(cameraState){
			myAngle = car.eulerAngles.y + 180;
		}
		// Height is reset here every step from cameraHeightState: 8 when raised, uheight
		// otherwise.
		if(cameraHeightState){
			height = 8.0f;
		}else{
			height = uheight;
		}
		
        float myHeight = transform.position.y;

        // Mathf.LerpAngle clamps t to 0..1, so once OnGUI negates rotationDamping the angle stays
        // at the car's yaw plus 180 and the camera sits in front of the car.
        myAngle = Mathf.LerpAngle(myAngle, wantedAngle, rotationDamping * Time.deltaTime);
        myHeight = Mathf.Lerp(myHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0f,myAngle,0f);

        transform.position = car.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        transform.position = new Vector3(transform.position.x,myHeight,transform.position.z);

        transform.LookAt(KameraTakip);		
	}
	
	void OnGUI(){
		if (GUI.Button(cCameraPosition,string.Empty,gsCamera)){
			if(!cameraHeightState){
				height = 6.0f;
				cameraHeightState = true;
			}else{
				height = 3.35f;
				rotationDamping = -rotationDamping; 
				if(cameraState){
					cameraState = false;
					transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y - 180f, transform.rotation.eulerAngles.z);
					cameraHeightState = false;
				}else{
					cameraState = true;
					transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
				}
			}
		}
	}
}
