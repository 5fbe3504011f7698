/*
 * Decides when the game shows ads and settles rewarded ads, working only through the messages it
 * registers for in Awake. Awake loads the AdSettings asset and sends an app id and ad unit for the
 * current UI culture, and sends them again whenever the "Miscellaneous" sync completes. Each
 * counted pitstop exit advances a counter that requests a ShowAd on a fixed schedule.
 * WatchAdForReward stores a pending reward that the next AdShown message pays out or refuses. A
 * purchase of an ads-disabling offer, or a loaded savegame, sets the AdsDisabled flag that stops
 * the pitstop schedule.
 */
using Assets.Code.Tentacles2Touch.Advertising;
using Lift.Infrastructure;
using ElvaRen.Framework;
using ElvaRen.Messages;
using ElvaRen.Messages.CommerceMessages;
using ElvaRen.Messages.DataSyncMessages;
using static ElvaRen.Messages.Tentacles2Touch.AdMessages;
using static ElvaRen.Messages.Tentacles2Touch.Analytics;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.Tentacles2Touch;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

namespace ElvaRen.Tentacles2Touch
{
  public class AdHandler : MonoSingleton<AdHandler>, IUnitySerializable
  {
    /// <summary>
    /// Loaded from the AdSettings resource in Awake. Its schedule values, sound events, app id and
    /// ad units drive every decision below, and it is the only field the Unity_ methods write and
    /// read.
    /// </summary>
    public AdSettings _settings;
    /// <summary>
    /// Counts the pitstop exits that pass the filters in OnExitPitstop. OnAdShown steps it back
    /// when an ad without a pending reward fails, so the same slot is tried again.
    /// </summary>
    private int _pitstopsExited;
    /// <summary>
    /// Reward waiting for the result of the ad requested by WatchAdForReward. While it is non-null,
    /// the next AdShown is handled as a reward request, and the field is cleared once that result
    /// is settled.
    /// </summary>
    private ItemTypeAdReward _reward;

    public AdHandler()
    {
    }

    protected override void Awake()
    {
      base.Awake();
      this._settings = Resources.Load<AdSettings>("AdSettings");
      // A zero start pitstop makes OnExitPitstop return early, so a non-positive interval never
      // reaches its modulo, which would otherwise divide by zero.
      if (this._settings.PitstopsBetweenAds <= 0)
        this._settings.AdStartingPitstop = 0;
      // The handlers are registered before UpdateAppId runs, so later syncs of the Miscellaneous
      // data send the ad settings again.
      MessageSystem.Register<SyncDone>(new Action<SyncDone>(this.OnSyncDone), null);
      MessageSystem.Register<ExitPitStop>(new Action<ExitPitStop>(this.OnExitPitstop), null);
      MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.AdMessages.AdShown>(new Action<ElvaRen.Messages.Tentacles2Touch.AdMessages.AdShown>(this.OnAdShown), null);
      MessageSystem.Register<WatchAdForReward>(new Action<WatchAdForReward>(this.WatchAdForReward), null);
      MessageSystem.Register<IAPPurchaseDone>(new Action<IAPPurchaseDone>(this.OnPurchaseDone), null);
      MessageSystem.Register<SavegameLoadDone>(new Action<SavegameLoadDone>(this.OnSaveGameLoaded), null);
      OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(this.gameObject);
      this.UpdateAppId();
    }

    private void OnSyncDone(SyncDone message)
    {
      // Only the syncer named Miscellaneous triggers a resend; every other sync is ignored.
      if (!(message.Syncer.name == "Miscellaneous"))
        return;
      this.UpdateAppId();
    }

    /// <summary>
    /// Scans the WP ad units in array order and takes the first one whose Language equals the
    /// current UI culture name or is "*". A wildcard placed before a specific entry therefore wins:
    /// with culture "de-DE" and units [en-US, *, de-DE], the "*" unit is chosen. UpdatedAdSettings
    /// is sent only when both an app id and a unit were found; otherwise the method just logs.
    /// </summary>
    private void UpdateAppId()
    {
      string appId = string.Empty;
      AdUnit adUnit1 = (AdUnit) null;
      AdUnit[] adUnitArray = new AdUnit[0];
      appId = this._settings.ApplicationIdWP;
      adUnitArray = this._settings.AdUnitsWP;
      string name = CultureInfo.CurrentUICulture.Name;
      string lang = name;
      string lang1 = lang;
      foreach (AdUnit adUnit2 in adUnitArray)
      {
        if (lang1 == adUnit2.Language || adUnit2.Language == "*")
        {
          adUnit1 = adUnit2;
          break;
        }
      }
      if (!string.IsNullOrEmpty(appId) && adUnit1 != null)
        MessageSystem.Send<UpdatedAdSettings>(new UpdatedAdSettings(appId, adUnit1), null);
      else
        Debug.Log((object) ("No Ad unit present for language " + lang));
    }

    private void OnSaveGameLoaded(SavegameLoadDone message)
    {
      // Acts only when the load brought new data. Because it compares dates rather than times, ads
      // stay off through the whole last day: an expiry at 15:00 still disables ads at 23:00 the
      // same day.
      if (!message.HasNewData || !(ServerTime.UtcNow.Date <= MonoSingleton<SessionHandler>.Instance.SaveGame.AdsDisabledUntil.Date))
        return;
      this.AdsDisabled = true;
      Debug.Log((object) ("Loaded game and disabled ads until " + (object) MonoSingleton<SessionHandler>.Instance.SaveGame.AdsDisabledUntil));
    }

    private void WatchAdForReward(WatchAdForReward signal)
    {
      // A request with no item is ignored and leaves any pending reward in place.
      if (!((UnityEngine.Object) signal.Item != (UnityEngine.Object) null))
        return;
      this._reward = signal.Item;
      // The outcome arrives later as an AdShown message, which reads _reward to decide the payout.
      MessageSystem.Send<ShowAd>(new ShowAd(true), null);
    }

    private void OnAdShown(ElvaRen.Messages.Tentacles2Touch.AdMessages.AdShown signal)
    {
      // Sound is restored on every AdShown, whether or not the ad actually played.
      this._settings.RestoreSoundAfterAd.PostEvent();
      // The analytics message carries the pending reward, which is null when no reward was
      // requested.
      if (signal.WasAdShown)
        MessageSystem.Send<ElvaRen.Messages.Tentacles2Touch.Analytics.AdShown>(new ElvaRen.Messages.Tentacles2Touch.Analytics.AdShown()
        {
          Reward = this._reward
        }, null);
      if ((UnityEngine.Object) this._reward != (UnityEngine.Object) null)
      {
        if (signal.WasAdShown)
        {
          // Engagement must strictly exceed SecondsToWatch. With SecondsToWatch 30, 30 seconds
          // gets the must-watch message and 31 seconds credits the gold.
          if (signal.SecondsOfUserEngagement > this._reward.SecondsToWatch)
          {
            IdentityHandler.Vault.Credit("Watching ad " + this._reward.Name, (uint) this._reward.GoldReward, false);
            MessageSystem.Send<ShowInfoDialouge>(new ShowInfoDialouge(MonoRSCSingleton<GlobalLocalizationsManager, GlobalLocalizationsManager.Creator>.Instance.IAPS.IAPPurchasedTitle, this._reward.MessageAfterWatching, MonoRSCSingleton<GlobalLocalizationsManager, GlobalLocalizationsManager.Creator>.Instance.IAPS.IAPPurchasedOK, (Action) null), null);
            // Records the server date of the last paid reward and saves it right away.
            MonoSingleton<SessionHandler>.Instance.SaveGame.LastWatchedAd = ServerTime.UtcNow.Date;
            MonoSingleton<SessionHandler>.Instance.Save(false);
          }
          else
            MessageSystem.Send<ShowInfoDialouge>(new ShowInfoDialouge(MonoRSCSingleton<GlobalLocalizationsManager, GlobalLocalizationsManager.Creator>.Instance.Ads.AdMustBeWatchedText, MonoRSCSingleton<GlobalLocalizationsManager, GlobalLocalizationsManager.Creator>.Instance.BasicOK, (Action) null), null);
        }
        else
          MessageSystem.Send<ShowInfoDialouge>(new ShowInfoDialouge(MonoRSCSingleton<GlobalLocalizationsManager, GlobalLocalizationsManager.Creator>.Instance.Ads.NoRewardAdText, MonoRSCSingleton<GlobalLocalizationsManager, GlobalLocalizationsManager.Creator>.Instance.BasicOK, (Action) null), null);
        // Cleared on all three outcomes, so each reward request is settled by exactly one AdShown.
        this._reward = (ItemTypeAdReward) null;
      }
      else
      {
        if (signal.WasAdShown)
          return;
        // No reward was pending and the ad failed. Undoing the count makes the next exit land on
        // the same slot: with start 3 and interval 2, a failed ad at exit 3 drops the count to 2,
        // and the next exit tries again.
        --this._pitstopsExited;
      }
    }

    private void OnPurchaseDone(IAPPurchaseDone message)
    {
      // Only successful purchases of an ItemTypeDisableAds offer count; other offers pass through
      // untouched.
      if (message.Status != IAPPurchaseDone.PurchaseStatus.Success)
        return;
      ItemTypeDisableAds offer = message.Offer as ItemTypeDisableAds;
      if (!((UnityEngine.Object) offer != (UnityEngine.Object) null))
        return;
      this.AdsDisabled = true;
      // A positive Days sets the expiry that many days after the server's current time. Zero or
      // less uses DateTime.MaxValue, which the date check in OnSaveGameLoaded always treats as not
      // yet reached.
      if (offer.Days > 0)
        MonoSingleton<SessionHandler>.Instance.SaveGame.AdsDisabledUntil = ServerTime.UtcNow.AddDays(offer.Days);
      else
        MonoSingleton<SessionHandler>.Instance.SaveGame.AdsDisabledUntil = DateTime.MaxValue;
      MonoSingleton<SessionHandler>.Instance.Save(true);
      Debug.Log((object) ("Ads disabled until " + (object) MonoSingleton<SessionHandler>.Instance.SaveGame.AdsDisabledUntil));
    }

    /// <summary>
    /// Starts false on each run and is set by a purchase, a load or InvokeSetAdsDisabled. While it
    /// is true, OnExitPitstop requests no ads.
    /// </summary>
    private bool AdsDisabled { get; set; }

    private void OnExitPitstop(ExitPitStop exitPitStop)
    {
      // No ad is requested, and the exit is not counted, before the save records a pitstop visit,
      // during the tutorial, while ads are disabled, or when the start pitstop is zero or less.
      if (!MonoSingleton<SessionHandler>.Instance.SaveGame.HasBeenInPitstop || CampaignFlow.IsInTutorial || this.AdsDisabled || this._settings.AdStartingPitstop <= 0)
        return;
      ++this._pitstopsExited;
      // Ads fall on the start pitstop and on every interval after it. With start 3 and interval 2,
      // counts 3, 5 and 7 show an ad, while counts 1, 2, 4 and 6 return.
      if (this._pitstopsExited < this._settings.AdStartingPitstop || (this._pitstopsExited - this._settings.AdStartingPitstop) % this._settings.PitstopsBetweenAds != 0)
        return;
      this._settings.FadeSoundBeforeAd.PostEvent();
      // The sound fade above is paired with the restore at the top of OnAdShown.
      MessageSystem.Send<ShowAd>(new ShowAd(this._settings.SecondsDelayBeforeShowingAd, this._settings.ShowAdForSeconds), null);
    }

    public override void Unity_Serialize()
    {
      // Only the settings reference is written; the counter, the pending reward and the flag are
      // not part of this state.
      SerializedStateWriter.Instance.WriteUnityEngineObject((object) this._settings);
    }

    public override void Unity_Deserialize()
    {
      // The as cast leaves the field null if the object read is not an AdSettings.
      this._settings = SerializedStateReader.Instance.ReadUnityEngineObject() as AdSettings;
    }

    public override void Unity_RemapPPtrs()
    {
      // Casting to object tests for a real null reference rather than using Unity's overloaded
      // equality, so only a missing reference is skipped.
      if ((object) this._settings == null)
        return;
      this._settings = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object) this._settings) as AdSettings;
    }

    protected internal AdHandler(UIntPtr dummy)
      : base(dummy)
    {
    }

    /// <summary>
    /// Each static Invoke method turns the instance handle back into the AdHandler, calls one
    /// member with arguments taken from args, and returns -1 when there is no value to hand back.
    /// </summary>
    public static unsafe long InvokeAwake(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).Awake();
      return -1L;
    }

    public static unsafe long InvokeGetAdsDisabled(long instance, long* args)
    {
      // The bool is boxed and returned as a new GC handle rather than as a raw value.
      return GCHandledObjects.ObjectToGCHandle((object) ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).AdsDisabled);
    }

    public static unsafe long InvokeOnAdShown(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).OnAdShown((ElvaRen.Messages.Tentacles2Touch.AdMessages.AdShown) GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long InvokeOnExitPitstop(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).OnExitPitstop((ExitPitStop) GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long InvokeOnPurchaseDone(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).OnPurchaseDone((IAPPurchaseDone) GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long InvokeOnSaveGameLoaded(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).OnSaveGameLoaded((SavegameLoadDone) GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long InvokeOnSyncDone(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).OnSyncDone((SyncDone) GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long InvokeSetAdsDisabled(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).AdsDisabled = *(sbyte*) args != (sbyte) 0;
      return -1L;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
      return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
      return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
      return -1L;
    }

    public static unsafe long InvokeUpdateAppId(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).UpdateAppId();
      return -1L;
    }

    public static unsafe long InvokeWatchAdForReward(long instance, long* args)
    {
      ((AdHandler) GCHandledObjects.GCHandleToObject(instance)).WatchAdForReward((WatchAdForReward) GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }
  }
}
