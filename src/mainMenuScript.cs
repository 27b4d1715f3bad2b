/*
 * Handles main menu clicks by raycasting from the mouse into the scene: tagged objects start the
 * game with zeroed scores, open the tutorial or quit, while named bacteria models pick the
 * player's color, lighting one of three lights and storing the choice under the "Player"
 * preference.
 */
using UnityEngine;

public class mainMenuScript : MonoBehaviour {

	RaycastHit hit;
	public Light pink,yellow,blue;
	// Use this for initialization
	void Start () {

		yellow.active=true;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit)) {
				if(hit.transform.tag=="play"){
					PlayerPrefs.SetInt("Player1Score",0);
					PlayerPrefs.SetInt("Player2Score",0);
					Application.LoadLevel("game");//switch to game scene.
				}
				else if(hit.transform.tag.Equals("tutorial")){
					Application.LoadLevel("tutorial");//switch to tutorial scene.
				}
				
				
				else if(hit.transform.tag.Equals("exit")){
					Application.Quit();//Quit the game.
				}
				



				// Color choice is checked separately from the tag branches, so one hit can trigger
				// both; the green model turns on the light held in blue.
				if(hit.transform.name=="yellow_bakteria"){
					blue.active=false;
					pink.active=false;
					yellow.active=true;
					PlayerPrefs.SetString("Player","yellow");//store selection.
					Debug.Log(" Yellow ");
					
				}
				else if(hit.transform.name=="pink_bakteria"){
					blue.active=false;
					pink.active=true;
					yellow.active=false;
					PlayerPrefs.SetString("Player","pink");//store selection.
					Debug.Log(" Pink ");
					
				}
				else if(hit.transform.name=="green_bakteria"){
					blue.active=true;
					pink.active=false;
					yellow.active=false;
					PlayerPrefs.SetString("Player","green");//store selection.
					Debug.Log(" Green ");
					
				}
			}
		}
		
	}
	
}
