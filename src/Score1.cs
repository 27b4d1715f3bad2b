using UnityEngine;

public class Score1: MonoBehaviour {

	public int score;
	
	// Update is called once per frame
	void Update () {
		// A parent named "Score1" shows player 1; any other parent shows player 2.
		if(transform.parent.name.Equals("Score1")){
			score=PlayerPrefs.GetInt("Player1Score");//player 1 score.
		}
		else{
			score=PlayerPrefs.GetInt("Player2Score");//player 2 score.
		}
		
		guiText.text=score.ToString();
	}
}
