/*
 * Counts a label up, one point per 1/CountingSpeed real seconds, from the initial tier's required
 * eyes toward the session's RippedEyes.
 */
using UnityEngine;

public class FinalScoreToLabel : MonoBehaviour
{
    public UILabel label;
    public int CurrentScore;
    public float CurrentProgress;
    public float CountingSpeed = 5;


    void OnEnable()
    {
        if (SessionHandler.GameSession.initialTier != null)
        {
            CurrentScore = SessionHandler.GameSession.initialTier.RequiredEyesToComplete;
            label.text = CurrentScore.ToString();
            // Real time is used, so the count keeps its pace even when Time.timeScale is changed.
            CurrentProgress = Time.realtimeSinceStartup;
        }
    }

    void Update()
    {
        if (SessionHandler.GameSession.initialTier != null)
        {
            if (CurrentScore != SessionHandler.GameSession.RippedEyes)
            {
                // With CountingSpeed 5, a step happens every 0.2 seconds at most.
                if (Time.realtimeSinceStartup - CurrentProgress > 1f / CountingSpeed)
                {
                    CurrentScore++;
                    CurrentProgress = Time.realtimeSinceStartup;
                }

                label.text = CurrentScore.ToString();
            }
        }
    }

}
