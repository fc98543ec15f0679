using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BannerAds : MonoBehaviour
{
  [System.Serializable]
public class Settings
  {
    public string FB_placement_id;
  }


	public Settings iOS;
	public Settings android;
	public Settings amazon;

    public Settings settings { get; private set; }


    // A singleton instance of our object
    static BannerAds m_component = null;
    /// <summary>
    /// Singleton instance
    /// </summary>
    public static BannerAds comp
    {
        get { return m_component; }
    }


    int toggle = 1;
    int retries;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // Sets up the singleton
        m_component = this;

        settings=null;

		#if UNITY_ANDROID
            settings = android;
		#endif
    }

    void Start()
    {
        StartCoroutine(LoadAndDisplayBanners());
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerProgress.GetNoAdverts() == 1)
        {
            RemoveBanners();
        }
    if (PlayerProgress.GetSuppressBanners() == 1)
    {         
        RemoveBanners();
    }
    }

    public void RemoveBanners()
    {

        int amaOn = Dravevia.ConfigHandler.GetInt("AmazonBannersOn");
        int facebookOn = Dravevia.ConfigHandler.GetInt("FacebookBannersOn");

        retries = 1;

        if (facebookOn == 1)
        {
            Common.FBAN.Instance.RemoveBanner (settings.FB_placement_id);
        }

        if (amaOn == 1)
        {           
            if (AMAManager.system.isShowingBanner == true)
            {
                AMAManager.system.RemoveBanner();
            }
        }
    }

    IEnumerator LoadAndDisplayBanners()
    {
        while (true)
        {
            yield return new WaitForSeconds(30);

            if (PlayerProgress.GetNoAdverts() == 1)
            {
                break;
            }

            retries = 0;

            int amaOn = Dravevia.ConfigHandler.GetInt("AmazonBannersOn");
            int facebookOn = Dravevia.ConfigHandler.GetInt("FacebookBannersOn");

            if (facebookOn == 1)
            {
                Common.FBAN.Instance.RemoveBanner (settings.FB_placement_id);
            }

            if (amaOn == 1)
            {           
                if (AMAManager.system.isShowingBanner == true)
                {
                    AMAManager.system.RemoveBanner();
                }
            }

            if (PlayerProgress.HasPlayerBeatenFirstPuzzle() && PlayerProgress.GetSuppressBanners() == 0)
            {
                if (toggle == 1)
                {
                    if (amaOn == 1)
                    {
                        // load a ama banner
                        if (AMAManager.system.isLoadingBanner == false)
                        {
                            AMAManager.system.LoadAndShowBanner(AMA.BannerPosition.Top, AmazonAdLoaded);
                        }
                    }
                    else if (facebookOn == 1)
                    {
                        // load a facebook banner
                        if (Common.FBAN.Instance.isLoadingBanner == false && Common.FBAN.Instance.IsBannerLoaded (settings.FB_placement_id) == false) {
                            Common.FBAN.Instance.LoadBanner (settings.FB_placement_id, Common.FBAN.BannerHeight.BH50, Common.FBAN.BannerPosition.Top, FBAdLoaded);
                        }
                    }
                }
                else
                {
                    if (facebookOn == 1)
                    {
                        // load a facebook banner
                        if (Common.FBAN.Instance.isLoadingBanner == false && Common.FBAN.Instance.IsBannerLoaded (settings.FB_placement_id) == false)
                        {
                            Common.FBAN.Instance.LoadBanner(settings.FB_placement_id, Common.FBAN.BannerHeight.BH50, Common.FBAN.BannerPosition.Top, FBAdLoaded);
                        }
                    }
                    else if (amaOn == 1)
                    {

                        // load a ama banner

                        if (AMAManager.system.isLoadingBanner == false)
                        {
                            AMAManager.system.LoadAndShowBanner(AMA.BannerPosition.Top, AmazonAdLoaded);
                        }
                    }                  
                }

                toggle = toggle ^ 1;
            }
        }
    }

    void AmazonAdLoaded(bool success)
    {
        int facebookOn = Dravevia.ConfigHandler.GetInt("FacebookBannersOn");

        if (success == true)
        {
            toggle = 0;
        }
        else
        {
            if (facebookOn == 1 && retries == 0)
            {
                if (Common.FBAN.Instance.isLoadingBanner == false && Common.FBAN.Instance.IsBannerLoaded (settings.FB_placement_id) == false && Common.FBAN.Instance.isShowingBanner == false)
                {
                    Common.FBAN.Instance.LoadBanner (settings.FB_placement_id, Common.FBAN.BannerHeight.BH50, Common.FBAN.BannerPosition.Top, FBAdLoaded);
                }
            }
            retries = 1;
        }
    }

    void FBAdLoaded(bool success)
    {
        int amaOn = Dravevia.ConfigHandler.GetInt("AmazonBannersOn");

        if (success == true)
        {
            if (Common.FBAN.Instance.isShowingBanner == false)
            {
                Common.FBAN.Instance.ShowBanner (settings.FB_placement_id);
            }
            toggle = 1;
        }
        else
        {
            if (amaOn == 1 && retries == 0)
            {
                if (AMAManager.system.isLoadingBanner == false && AMAManager.system.isShowingBanner == false)
                {
                    AMAManager.system.LoadAndShowBanner(AMA.BannerPosition.Top, AmazonAdLoaded);
                }
            }
            retries = 1;
        }
    }

}
