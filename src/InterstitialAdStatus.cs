/// <summary>
/// Stages of an interstitial ad request, from not yet initialised through loaded or failed to
/// closed.
/// </summary>
public enum InterstitialAdStatus
{
    AD_UN_INIT,
    AD_REQUEST_INITIATED,
    AD_REQUEST_LOADED,
    AD_REQUEST_FAILED,
    AD_CLOSED
}
