using UnityEngine;

public class GameOverHandler : MonoBehaviour {
	public TextMesh yourScoreMesh;
	// Use this for initialization
	void Start () {
		// Scores are read and shown here before setHighScore runs.
		yourScoreMesh.text = ScoreManager.levelScore + string.Empty;

		ScoreManager.setHighScore();
		// Game over also spends the bomb diffuser, just as exiting from pause does.
		PlayerData.playerData.SetBombDiffuser(0);
		PlayerData.playerData.SetLevelsUnlocked();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
