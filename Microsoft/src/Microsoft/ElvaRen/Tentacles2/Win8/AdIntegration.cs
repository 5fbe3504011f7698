// Stands in for the phone app's ad service integration (an ad service is not rebuilt): it answers each ShowAd, unshown.
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;

namespace Microsoft.ElvaRen.Tentacles2.Win8
{
    /// <summary>
    /// The phone side of the game's adverts: each ShowAd is answered with AdShown. No ad service is
    /// reachable from this build, so no ad is shown and the answer says so (nothing shown, no time spent).
    /// </summary>
    public class AdIntegration
    {
        public void Initialize()
        {
            MessageSystemWP.Register<AdMessages.ShowAd>(OnShowAd);
        }

        private void OnShowAd(AdMessages.ShowAd message)
        {
            UnityEngine.Debug.Log("No ad service: ad not shown");
            MessageSystemWP.Send(new AdMessages.AdShown(0f, 0f, false));
        }
    }
}
