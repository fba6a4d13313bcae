using UnityEngine;

/// <summary>
/// Draws texture b in a fixed 30x30 box at the top-left corner, unscaled.
/// </summary>
public class LevelBackground : MonoBehaviour {
	public Texture2D b;
	private Rect r_b;
	// Use this for initialization
	void Start () {
		r_b = new Rect(0f, 0f, 30f, 30f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		GUI.DrawTexture(r_b, b);
	}
}
