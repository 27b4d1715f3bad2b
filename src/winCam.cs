using UnityEngine;

public class winCam : MonoBehaviour {
	
	RaycastHit hit;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit)) {
				// Replay zeroes both scores before loading; exit returns to the menu rather than
				// quitting.
				if(hit.transform.tag=="play"){
					PlayerPrefs.SetInt("Player1Score",0);
					PlayerPrefs.SetInt("Player2Score",0);
					Application.LoadLevel("game");
				}
				else if(hit.transform.tag=="exit"){
					Application.LoadLevel("mainMenu");//Return to the main menu.
				}
			}
		}
		
	}
	
}
