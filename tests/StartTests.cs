/*
 * Checks the first launch. The menu opens with an arrow nocked, the ad services start and request
 * an interstitial, and the cross-promotion waits about a second.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void OpensOnTheMenuWithAnArrowNockedAndShowsTheCrossPromotionASecondLater()
    {
        using Play play = new Play();
        string line = play.Run("frames 1");
        Assert.StartsWith("frames 1 | menuCanvas | menu arrows 3 bow 0.0 | arrow -8.39,-0.50 0.0 nocked | camera 0.00", line);
        Assert.Contains("Heyzap: started", play.printed.ToString());
        Assert.Contains("AdMob: interstitial YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID requested", play.printed.ToString());
        play.Run("frames 58");
        // After 1 + 58 = 59 frames, the cross-promotion is still waiting.
        Assert.DoesNotContain("cross-promotion", play.printed.ToString());
        play.Run("frames 3");
        Assert.Contains("Heyzap: cross-promotion interstitial shown", play.printed.ToString());
    }

    [Fact]
    public void InstructionsOpenFromTheMenuAndGoBack()
    {
        using Play play = new Play();
        play.Run("frames 1");
        // Instructions and back switch between the two canvases while the state stays menu.
        Assert.StartsWith("click instructions | instructionsCanvas | menu", play.Run("click instructions"));
        Assert.StartsWith("click back | menuCanvas | menu", play.Run("click back"));
    }
}
