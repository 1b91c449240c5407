using UnityEngine;

public class Timer : MonoBehaviour
{
    private float timeLeft = 60.0f;
    private bool running = false;

    // Whole seconds left in the round, as timeText shows them.
    public int time => Mathf.CeilToInt(timeLeft);

    public void StartTimer()
    {
        timeLeft = 60.0f;
        running = true;
    }

    public void stopTimer(bool stop)
    {
        running = !stop;
    }

    public void retrystart()
    {
        StartTimer();
    }

    void Update()
    {
        BowAndArrow bow = GetComponent<BowAndArrow>();
        // Counts only during a round, so a round lost on arrows leaves the timer standing.
        if (!running || bow.gameState != BowAndArrow.GameStates.game)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            running = false;
            bow.GameOVer();
        }
    }
}
