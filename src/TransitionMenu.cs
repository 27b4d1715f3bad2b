/*
 * Shows a centered end-of-level panel once another script calls MakeActive with the winner, which
 * picks the win texture drawn in OnGUI. The panel offers replaying with both scores zeroed,
 * returning to the main menu, or quitting; the last two erase all stored PlayerPrefs.
 */
using UnityEngine;

public class TransitionMenu : MonoBehaviour {

	public Texture2D playerOneWin;
	public Texture2D playerTwoWin;
	private bool LevelOver;

	/// <summary>
	/// Fractions of the screen the panel covers; e.g. 0.3 on a 1000-pixel width gives a 300-pixel
	/// panel starting at x=350.
	/// </summary>
	public float widthPercent = 0.3f;
	public float heightPercent = 0.3f;
	
	private Texture2D texture;

	// Use this for initialization
	void Start () {
		LevelOver = false;
	}


	void OnGUI(){
		if (LevelOver){
			Rect pos = new Rect(Screen.width * (1-widthPercent)/2, 
			                    Screen.height * (1-heightPercent)/2, 
			                    Screen.width * widthPercent, 
			                    Screen.height * heightPercent);
			
			GUILayout.BeginArea(pos);
			GUILayout.BeginVertical("box");

			// Inside the area, positions are relative to its corner.
			Rect winTexPos = new Rect(pos.width - texture.width / 2,
			                           - texture.height / 2,
			                           texture.width,
			                           texture.height);
			
			GUI.DrawTexture(winTexPos, texture);

			if (GUILayout.Button("Play Again")){
				PlayerPrefs.SetInt("Player1Score",0);
				PlayerPrefs.SetInt("Player2Score",0);
				
				Application.LoadLevel(Application.loadedLevel);
				
				LevelOver = false;
				Time.timeScale = 1;
			}
			else if (GUILayout.Button("Return Menu")){
				Application.LoadLevel("mainMenu");
				PlayerPrefs.DeleteAll();//delete all
				LevelOver = false;
			}
			else if (GUILayout.Button("Exit")){
				PlayerPrefs.DeleteAll();//delete all
				Application.Quit();
			}

			GUILayout.EndVertical();
			GUILayout.EndArea();		
		}
	}

	/// <summary>
	/// Any winner string other than exactly "Player1" selects the player two texture.
	/// </summary>
	public void MakeActive(string winner){
		LevelOver = true;

		if(winner.Equals("Player1"))
			texture = playerOneWin;
		else
			texture = playerTwoWin;
	}
	
}
