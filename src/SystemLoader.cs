/*
 * Runs the startup sequence as a state machine that survives scene changes. Awake raises the
 * starting lock and clears SCENE_LOADED. Start caches the GUI children. Update shows the company
 * screen for two seconds, fades it out, loads scene 1 and adds the ads handler. It then fades the
 * loading screen and waits for the tap-to-start button. In VR a four-second countdown is shown
 * before the tap screen fades. Only then is the starting lock released and SCENE_LOADED set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace MelsaVex.VRSystem
{
    public class SystemLoader : MonoBehaviour
    {
        /// <summary>
        /// Starts true but is set false in Awake, and becomes true again only once the update state
        /// is reached.
        /// </summary>
        public static bool SCENE_LOADED = true;

        SystemEnums.cLoadingState loadingState;

        GuiImage TapToStartBackGround;
        GuiImage CompanyBackGround;
        GuiImage LoadingBackGround;
        GuiScore TapToStartText;

        GuiScore VersionText;

        /// <summary>
        /// Both are in seconds: the company screen's hold time and the VR countdown length.
        /// </summary>
        float showingGameLogCounter = 2f;
        float timeToStartOnceTap = 4f;

        void Awake()
        {
            SystemDefines.WE_ARE_STARTING = true;
            SCENE_LOADED = false;
        }

        void Start()
        {
            // Keeps this object and its GUI alive when scene 1 replaces the current scene, so the
            // sequence continues across the load.
            DontDestroyOnLoad(this.gameObject);

            Time.timeScale = 1;

            if (!GeneralConfig.VR_ENABLED)
            {
                // 1024 divided by 16/9 gives 576, so non-VR runs fullscreen at 1024x576.
                int sizeOnScreen = 1024;
                float aspectRatio = 16 / 9.0f;
                Screen.SetResolution(sizeOnScreen, (int)(sizeOnScreen / aspectRatio), true);
            }

            // Each named child must exist with the component, or Start throws.
            TapToStartBackGround = SystemFunctions.GetTransformInChildsByName(this.transform, "TapToStartBackGround").GetComponent<GuiImage>();
            CompanyBackGround = SystemFunctions.GetTransformInChildsByName(this.transform, "CompanyBackGround").GetComponent<GuiImage>();
            LoadingBackGround = SystemFunctions.GetTransformInChildsByName(this.transform, "LoadingBackGround").GetComponent<GuiImage>();
            TapToStartText = SystemFunctions.GetTransformInChildsByName(this.transform, "TapToStartText").GetComponent<GuiScore>();
            VersionText = SystemFunctions.GetTransformInChildsByName(this.transform, "VersionText").GetComponent<GuiScore>();
            VersionText.SetText(SystemDefines.SOURCE_VERSION);
        }

        void LoadAds()
        {
            Debug.Log("LoadAds");

            AdsHandler h = gameObject.AddComponent<AdsHandler>(); 
            h.showVideoInTheBeginning = true;

            // In VR the interval is set to a value far larger than the 300 used otherwise, so
            // repeated videos are pushed out of reach.
            if (GeneralConfig.VR_ENABLED)
                h.timeBetweenShowingVideos = GeneralDefines.TOO_HIGH_VALUE;
            else
                h.timeBetweenShowingVideos = 300;
        }

        void Update()
        {
            float delta = Time.deltaTime;
            switch (this.loadingState)
            {
                case SystemEnums.cLoadingState.init:
                    // The counter keeps decreasing while the fade runs; the fade starts only once
                    // it reaches zero.
                    if (this.showingGameLogCounter <= 0)
                    {
                        this.CompanyBackGround.DecreaseFading(delta);
                        if (this.CompanyBackGround.GetFading() <= 0)
                        {
                            SceneManager.LoadScene(1);

                            this.LoadAds();

                            // Changing state right away makes the scene load and the ads setup
                            // happen only once.
                            this.loadingState = SystemEnums.cLoadingState.loading;
                        }
                    }
                    this.showingGameLogCounter -= delta;
                    break;
                case SystemEnums.cLoadingState.loading:
                    this.LoadingBackGround.DecreaseFading(delta);
                    if (this.LoadingBackGround.GetFading() <= 0)
                    {
                        this.CompanyBackGround.transform.position = GeneralDefines.HIDDEN_POSITION;
                        this.LoadingBackGround.transform.position = GeneralDefines.HIDDEN_POSITION;

                        // The tap is polled only after the loading fade has finished.
                        if (CrossPlatformInputManager.GetButton("TapToStartButton"))
                        {
                            this.loadingState = SystemEnums.cLoadingState.tapStoStart;
                        }
                    }
                    break;
                case SystemEnums.cLoadingState.tapStoStart:
                    if (GeneralConfig.VR_ENABLED)
                    {
                        this.timeToStartOnceTap -= delta;
                        // Truncation plus one shows 4, 3, 2, 1; for example 3.5 shows 4 and 0.3
                        // shows 1.
                        this.TapToStartText.SetText(((int)this.timeToStartOnceTap + 1).ToString());
                    }

                    // Without VR there is no countdown, and the fade starts on the first frame of
                    // this state.
                    if (!GeneralConfig.VR_ENABLED || (this.timeToStartOnceTap <= 0))
                    {
                        this.TapToStartBackGround.DecreaseFading(delta);
                        if (this.TapToStartBackGround.GetFading() <= 0)
                        {
                            SystemDefines.WE_ARE_STARTING = false;
                            this.TapToStartBackGround.transform.position = GeneralDefines.HIDDEN_POSITION;
                            this.loadingState = SystemEnums.cLoadingState.update;
                        }
                    }
                    break;
                case SystemEnums.cLoadingState.update:
                    // Reassigned every frame from here on; nothing leaves this state.
                    SCENE_LOADED = true;
                    break;
            }
        }
    }
}
