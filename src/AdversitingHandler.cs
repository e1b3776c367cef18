/*
 * Keeps a lazily created single instance that queues rewarded videos and pays the player for them.
 * When advertising is enabled and the "rewardedVideoZone" placement is ready, ShowVideo plays it
 * and clears weCanSeeVideosNow until the result callback routes to DoOnClosed (finished or
 * skipped) or DoOnFail. Each outcome removes one entry from leftVideosToSee, never going below
 * zero. Only a closed video, or the disabled-advertising path, adds PerVideoMoneyIncrease to the
 * saved money and saves. This is a plain class, so its Update runs only when another object calls
 * it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace MelsaVex.VRSystem
{
    public class AdversitingHandler
    {
        public static bool ADDS_ALREADY_STARTED = false;
        public static AdversitingHandler Singleton = null;
        public bool weCanSeeVideosNow = true;
        public int leftVideosToSee = 0;
        public int PerVideoMoneyIncrease = 2500;
        private float timeBetweenAutomaticVideos = 0;

        /// <summary>
        /// Private, so instances come only from LoadIfNotExists; the first automatic video waits
        /// one full TIME_PERIOD_TO_SHOW_ADVERTISING.
        /// </summary>
        private AdversitingHandler()
        {
            Singleton = this;
            timeBetweenAutomaticVideos = AdvertisingConfig.TIME_PERIOD_TO_SHOW_ADVERTISING;
        }

        public void Update()
        {
            // A period of zero or less switches automatic videos off entirely.
            if (AdvertisingConfig.TIME_PERIOD_TO_SHOW_ADVERTISING > 0)
            {
                if (timeBetweenAutomaticVideos <= 0)
                {
                    timeBetweenAutomaticVideos = AdvertisingConfig.TIME_PERIOD_TO_SHOW_ADVERTISING;
                    // The countdown is reloaded before the show call, so the next automatic
                    // request comes one full period later whether or not this one plays.
                    ShowVideo(true, "AdversitingHandler:Update");
                }

                timeBetweenAutomaticVideos -= UnityEngine.Time.deltaTime;
            }
        }

        public void ShowVideo(bool rewarded, string zone)
        {
            Debug.Log("ShowVideo -> " + zone);

            LoadIfNotExists();

            if (AdvertisingConfig.ADVERTISING_ENABLED)
            {
                if (Singleton != null)
                {
                    if (Advertisement.IsReady("rewardedVideoZone"))
                    {
                        if (ItemShopHandler.Singleton)
                        {
                            ItemShopHandler.Singleton.ShowSpecificStoreInformation("Watching\nvideo!", 0.5f);
                        }
                        Singleton.weCanSeeVideosNow = false;
                        // Any result other than Failed, including Skipped, counts as closed and
                        // pays out.
                        Advertisement.Show("rewardedVideoZone", new ShowOptions { resultCallback = r => { if (r == ShowResult.Failed) DoOnFail(); else DoOnClosed(); } });
                    }
                    else
                    {
                        if (ItemShopHandler.Singleton)
                        {
                            ItemShopHandler.Singleton.ShowSpecificStoreInformation("Video\ndisabled!", 0.5f);
                        }
                        // An unready placement still uses up one queued video, so the queue drains
                        // instead of being retried forever.
                        leftVideosToSee--;
                        if (leftVideosToSee <= 0)
                        {
                            leftVideosToSee = 0;
                        }
                        weCanSeeVideosNow = true;
                    }
                }
            }
            else
            {
                if (ItemShopHandler.Singleton)
                {
                    ItemShopHandler.Singleton.ShowSpecificStoreInformation("Debug mode!", 0.5f);
                }

                // With advertising disabled, the reward is paid at once and the whole queue is
                // dropped, not just one entry.
                SavegamesHandler.Singleton.parameters.playerMoney += PerVideoMoneyIncrease;
                leftVideosToSee = 0;
                SavegamesHandler.Singleton.SaveConfig();
            }
        }

        public void DoOnFail()
        {
            if (ItemShopHandler.Singleton)
            {
                ItemShopHandler.Singleton.ShowSpecificStoreInformation("Problem\nloading\nvideos!", 0.5f);
            }
            leftVideosToSee--;
            if (leftVideosToSee <= 0)
            {
                leftVideosToSee = 0;
            }
            if (leftVideosToSee > 0)
            {
                if (ItemShopHandler.Singleton)
                {
                    ItemShopHandler.Singleton.ShowSpecificStoreInformation(leftVideosToSee + " videos left!", 0.5f);
                }
            }
            weCanSeeVideosNow = true;
        }

        public void DoOnClosed()
        {
            // Example: with 3 left, a closed video leaves 2, shows "2 videos left!" and adds 2500;
            // from 0 the decrement gives -1, which is clamped back to 0.
            leftVideosToSee--;
            if (leftVideosToSee <= 0)
            {
                leftVideosToSee = 0;
            }
            if (leftVideosToSee > 0)
            {
                if (ItemShopHandler.Singleton)
                {
                    ItemShopHandler.Singleton.ShowSpecificStoreInformation(leftVideosToSee + " videos left!", 0.5f);
                }
            }
            weCanSeeVideosNow = true;
            SavegamesHandler.Singleton.parameters.playerMoney += PerVideoMoneyIncrease;
            SavegamesHandler.Singleton.SaveConfig();
        }

        public static void LoadIfNotExists()
        {
            if (Singleton == null)
            {
                Singleton = new AdversitingHandler();
            }
        }
    }
}
