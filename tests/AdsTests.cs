/*
 * Checks when the scene shows ads by running commands through Play and searching everything it
 * printed. The more-apps page opens only from the pause screen and needs the network. The
 * game-over interstitial shows only online, and a new one is requested right after it.
 */
using Xunit;

public class AdsTests
{
    [Fact]
    public void MoreAppsWhilePausedShowsThePageOnlineAndTheAlertOffline()
    {
        using Play play = new Play(introSeen: true);
        play.Run("frames 1", "click play", "click moreapps");
        Assert.DoesNotContain("Chartboost", play.printed.ToString()); // not paused
        // Pausing first is what lets the more-apps button open the page.
        play.Run("click pause", "click moreapps");
        Assert.Contains("Chartboost: more-apps page shown", play.printed.ToString());
        Assert.StartsWith("click menu | menuCanvas", play.Run("click menu")); // the page has closed
        play.Run("click play", "click pause", "network off", "click moreapps");
        Assert.Contains("Alert: Message: please check your internet connection and try again [Ok]", play.printed.ToString());
    }

    [Fact]
    public void InterstitialShowsAtGameOverOnlyOnline()
    {
        using Play play = new Play(online: false, introSeen: true);
        play.Run("frames 90", "click play");
        // A code of -1 ends the round, and game over appears on the next frame.
        play.bow.setPoints(-1);
        Assert.StartsWith("frames 1 | gameOverCanvas", play.Run("frames 1"));
        Assert.DoesNotContain("shown", play.printed.ToString()); // neither the cross-promotion nor the interstitial

        play.Run("network on", "click retry");
        play.bow.setPoints(-1);
        Assert.Matches(@"AdMob: interstitial \S+ shown\r?\nAdMob: interstitial \S+ requested", play.printed.ToString());
    }
}
