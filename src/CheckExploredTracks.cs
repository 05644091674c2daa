/*
 * Marks the active scene explored in PlayerPrefs on start, then unlocks an achievement once all
 * tracksCount track flags are set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckExploredTracks : MonoBehaviour {

    public int tracksCount = 4;

	// Use this for initialization
	void Start () {
        // Written before counting, so this scene counts when its name matches a TrackN key.
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Explored", 1);

        int tracksExplored = 0;

        for (int i = 0; i < tracksCount; i++)
        {
            if (PlayerPrefs.GetInt("TrackN" + i + "Explored", 0) == 1)
            {
                tracksExplored++;
            }
        }

        if (tracksExplored == tracksCount && SocialInstance.Instance)
        {
            SocialInstance.Instance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
