/*
 * Ad mediation choices, none or Mopub, and ad unit formats.
 */
namespace Voodoo.Sauce.Internal.Ads
{
    public enum MediationType
    {
        None, Mopub
    }
    
    public enum AdUnitType
    {
        Banner, Interstitial, RewardedVideo
    }
}
