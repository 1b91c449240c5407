/*
 * Opens the Chartboost more-apps page and, when it closes, tells the BowAndArrow on the same
 * object.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartboostIntegration : MonoBehaviour
{
    public void ShowChartboostMoreApps()
    {
        Chartboost.ShowMoreApps(didCloseMoreApps);
    }

    void didCloseMoreApps()
    {
        GetComponent<BowAndArrow>().closeShowMoreApp();
    }
}
