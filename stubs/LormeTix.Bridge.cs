// Stand-in for the LormeTix bridge to ads, the app store, the leaderboard and sharing: services
// that are not rebuilt. The store answers unpaid: a purchase's success event is never invoked here;
// it is kept in requestedSuccess, and only a test's own call may invoke it. A rewarded ad shows
// nothing and reports it watched. The rest only log.
using UnityEngine;
using UnityEngine.Events;

namespace LormeTix.Bridge
{
    public class BridgeController
    {
        public static BridgeController instance = new BridgeController();
        public bool CanShowAds;
        public string requestedProduct;
        public UnityStringEvent requestedSuccess;

        public void PurchaseProduct(string productId, UnityStringEvent onSuccess)
        {
            requestedProduct = productId;
            requestedSuccess = onSuccess;
            Debug.Log("Store: " + productId + " is not paid");
        }

        public void ShowRewardedAd(UnityEvent onWatched, UnityEvent onFailed)
        {
            Debug.Log("Ads: rewarded ad watched");
            onWatched?.Invoke();
        }

        public void ShowIntersitialAd(UnityEvent onClosed) { Debug.Log("Ads: interstitial"); }
        public void ShowLeaderBoard() { Debug.Log("Leaderboard: shown"); }
        public void ShareGame(UnityEvent onShared) { Debug.Log("Share: game shared"); }
    }
}

public class UnityStringEvent : UnityEvent<string> { }
