/*
 * Runs the main menu as a small state machine of six screens, each a parent GameObject whose
 * images and texts fade in and out. A screen change goes ChangeState → SetupFadeOut → the current
 * screen's FadeOut method. The last fade of that method calls StateHasFadedOut → DoChangeState,
 * which activates the target screen and starts its FadeIn, and menuIsTransitioning blocks new
 * changes meanwhile. Update calls the current screen's Do method every frame to slide panels by a
 * fade alpha and refresh labels. Choices of aircraft, location, conditions and graphics are kept
 * in PlayerPrefs, and the aircraft preview prefab is streamed in with Resources.LoadAsync.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

/// <summary>
/// Every inspector reference used by the fade and Do methods must be assigned. FadeElement writes
/// to its Image without a null check, so an unassigned image ends that coroutine with an exception.
/// </summary>
public class MainMenuUI : MonoBehaviour
{
	/// <summary>
	/// One entry per selectable aircraft, with its array index being the selectedAircraft value.
	/// SelectAircraftByID and UpdateAircraftStats hard-code which preview prefab name belongs to
	/// each index from 0 to 7, so the order of the info array must follow that mapping.
	/// </summary>
	[System.Serializable]
	public class AircraftInfo
	{
		/// <summary>
		/// Set to full alpha when this entry is selected and to 0.333 otherwise by DoAircraftMenu.
		/// </summary>
		public Image buttonImage;
		/// <summary>
		/// aircraft, maxSpeed and wingspan are inserted verbatim into the rich-text stats block
		/// built in UpdateAircraftStats.
		/// </summary>
		public string aircraft = "Aircraft";
		public string maxSpeed = "500 mph";
		public string wingspan = "17.43 meters";
		/// <summary>
		/// Printed in small bold italics at the bottom of the stats text; an empty value leaves
		/// that line blank.
		/// </summary>
		public string info = string.Empty;
		/// <summary>
		/// Written to PLANE_TO_LOAD on first run or when a selection is confirmed. It is separate
		/// from the preview prefab, which is loaded from loadPrefix plus a hard-coded name.
		/// </summary>
		public string planeResourcesFilepath = "Prefabs/Planes/";
	}
	
	// LOCATION START INFO
	[System.Serializable]
	public class LocationInfo
	{
		/// <summary>
		/// Its sprite doubles as the large background image in SelectLocationByID, and its color
		/// alpha marks the selected entry in DoLocationMenu.
		/// </summary>
		public Image buttonImage;
		/// <summary>
		/// Bold heading line of statsLocation.
		/// </summary>
		public string locationMenuLabel = "San Fransisco";
		/// <summary>
		/// Body text placed two lines under the heading in statsLocation.
		/// </summary>
		[Multiline]
		public string locationInfoLabel = "Some airport information goes here.";
		/// <summary>
		/// Saved as LEVEL_TO_LOAD whenever this location becomes selected.
		/// </summary>
		public string loadLevelCode = "San Fransisco";
		/// <summary>
		/// Saved as LEVEL_START_LOCATION alongside the level code.
		/// </summary>
		public string locationCode = "San Fransisco Airport";
	}
	
	// State Machine
	public enum MainMenuState
	{
		/// <summary>
		/// Each value has a parent GameObject, a FadeIn/FadeOut pair, a branch in SetupFadeOut,
		/// DoChangeState and Update, and a string of the same name accepted by ChangeState, so
		/// adding a value touches all of these.
		/// </summary>
		MainMenu,
		SelectAircraft,
		SelectLocation,
		SelectConditions,
		SelectSettings,
		/// <summary>
		/// Entered at Start when the launch count qualifies, or through ChangeState("RateApp");
		/// Update does no per-frame work for it.
		/// </summary>
		RateApp
	}
	/// <summary>
	/// Current screen. Start overwrites the inspector value, and DoChangeState updates it only
	/// after the old screen has finished fading out.
	/// </summary>
	[Header("Settings")]
	public MainMenuState state;
	/// <summary>
	/// Target screen stored by the FadeOut methods and read by DoChangeState once the fade
	/// finishes; DoMainMenu also reads it. Its default value is MainMenu.
	/// </summary>
	private MainMenuState stateToFadeInto;
	/// <summary>
	/// Full-screen backdrop faded to 1 for the main menu and to 0 for every other screen in
	/// DoChangeState.
	/// </summary>
	public Image mainBackground;
	/// <summary>
	/// Alpha sampled each frame from one element of the current screen; the Do methods turn it into
	/// a panel offset.
	/// </summary>
	private float canvasMenuAlpha;
	/// <summary>
	/// True from the start of any fade until its last element finishes; ChangeState ignores
	/// requests while it is set.
	/// </summary>
	private bool menuIsTransitioning = false;

	// Audio
	[Header("Audio")]
	public float soundtrackVolume = 0.7f;
	/// <summary>
	/// The soundtrack loops on its own source. selectSFX and scrollSFX share one source, so
	/// starting one cuts off the other. transitionSFX has a source of its own.
	/// </summary>
	public AudioClip	soundtrack; 
	public AudioClip	selectSFX; 
	public AudioClip	scrollSFX;
	public AudioClip	transitionSFX;
	/// <summary>
	/// The three sources are added by SetupAudio near the end of Start. Before that they are null
	/// and every PlayAudio method does nothing.
	/// </summary>
	private AudioSource musicAudioSource;
	private AudioSource	sfxAudioSource;
	private AudioSource	transitionAudioSource;

    // Device Graphics
	[Header("System And Hardware")]
	public int vram;
    /// <summary>
    /// Both are set by SetGraphics from the VRAM tier. maxQuality caps SetGraphicsQuality, and
    /// defaultQuality is the fallback when no quality level has been saved.
    /// </summary>
    public int defaultQuality;
    public int maxQuality;
	public bool mobileBuild = false;
    /// <summary>
    /// SetGraphics never disables lowQualityButton; the other four buttons are switched off
    /// according to the VRAM tier.
    /// </summary>
    public Button lowQualityButton;
    public Button standardQualityButton;
    public Button goodQualityButton;
    public Button highQualityButton;
    public Button ultraQualityButton;
	
	// Sections have parent groups
	[Header("State Parent Groups")]
	public GameObject loaderPanel;
	/// <summary>
	/// DoChangeState deactivates these six screen parents and then activates the target's;
	/// loaderPanel is handled only by Start and LoadPlane.
	/// </summary>
	public GameObject mainMenuButtons;
	public GameObject selectAircraft;
	public GameObject selectLocation;
	public GameObject selectConditions;
	public GameObject selectSettings;
	public GameObject rateApp;

	// Main Menu
	[Header("Plane Loader")]
	public Image loaderCircle;
	/// <summary>
	/// Set for the whole of LoadPlane. It blocks new loads, aircraft scrolling and the highlight
	/// refresh.
	/// </summary>
	private bool isLoadingPlane = false;
	/// <summary>
	/// New preview instances are parented to this pivot and take its position and rotation.
	/// </summary>
	public Transform thePlanePivot;
	/// <summary>
	/// Current preview instance, destroyed and replaced when a different prefab finishes loading.
	/// </summary>
	public GameObject thePlane;
	/// <summary>
	/// Resources folder prefix for preview prefabs; the full path is this prefix plus a prefab
	/// name.
	/// </summary>
	private string loadPrefix = "MainMenu/Planes/";
    /// <summary>
    /// Name handed from DoSelectAircraft to LoadPlane.
    /// </summary>
    private string newPlaneToLoad = string.Empty;
	/// <summary>
	/// Name of the preview prefab on screen. UpdateAircraftStats derives selectedAircraft from it,
	/// and confirmSelectAircraft saves it.
	/// </summary>
	private string planeLoaded = "MENUPLANE - A10C Thunderbolt";
	/// <summary>
	/// Scroll list of aircraft buttons, moved by ScrollToSelectedAircraft in steps of 130 units.
	/// </summary>
	public RectTransform planeSelectContent;
	
	// Main Menu
	[Header("Main Menu Screen")]
	public RectTransform mainMenuButtonPanel;
    /// <summary>
    /// When false, the news image and text are left out of every main menu fade.
    /// </summary>
    public bool showNews = true;
    public Image newsBackground;
    public Text newsText;
    public Image fuLogo;
	/// <summary>
	/// Main menu images fade in a 0.25 second stagger. The alphas of aircraftButton and flyButton
	/// also drive the slide in DoMainMenu.
	/// </summary>
	public Image aircraftButton;
	public Image locationButton;
	public Image conditionsButton;
	public Image settingsButton;
	public Image flyButton;
	
	// Aircraft Screen
	[Header("Aircraft Screen")]
	public RectTransform upperUIPanel;
	/// <summary>
	/// Rich-text block rewritten every frame by UpdateAircraftStats.
	/// </summary>
	public Text stats;
	/// <summary>
	/// Its alpha drives the vertical slide of upperUIPanel in DoAircraftMenu.
	/// </summary>
	public Image backButton;
	public Image BuyButton;
	public Image selectButton;
	public Image restoreButton;
    public Image leftArrowButton;
    public Image rightArrowButton;
	/// <summary>
	/// Index into info. It is resynced from planeLoaded every frame while the aircraft screen is
	/// open.
	/// </summary>
	public int selectedAircraft = 0;
	public AircraftInfo[] info;
	
	// Location Screen
	[Header("Location Screen")]
	public RectTransform upperUIPanelLocation;
	/// <summary>
	/// Tilted back and forth every frame by DoLocationMenu.
	/// </summary>
	public RectTransform locationBackgroundImageRect;
	/// <summary>
	/// Scroll list of location buttons, moved 130 units per step by ScrollToSelectedLocation.
	/// </summary>
	public RectTransform locationSelectContent;
	public Text statsLocation;
	public Image backgroundImageLocation;
	public Image bottomUIImage;
	public Image selectButtonLocation;
	public Image leftArrowButtonLocation;
	public Image rightArrowButtonLocation;
	/// <summary>
	/// Index into locationInfo, saved as LOCATION_TO_LOAD_FOR_MENU by SelectLocationByID.
	/// </summary>
	public int selectedLocation = 0;
	public LocationInfo[] locationInfo;
	
	// Conditions Screen
	[Header("Conditions Screen")]
	public Text statsCondition;
	public Image backgroundImageConditions;
	public Image bottomUIImageConditions;
	public Image upperUIImageConditions;
	/// <summary>
	/// Optional arrays; the conditions fades skip them when they are null or empty.
	/// </summary>
	public Image[] conditionButtons;
	public Text[] conditionTexts;
	public Image selectButtonConditions;
	
	// Settings Screen
	[Header("Settings Screen")]
	public Text statsSettings;
	public Image backgroundImageSettings;
	public Image bottomUIImageSettings;
	public Image upperUIImageSettings;
	/// <summary>
	/// Optional arrays; the settings fades skip them when they are null or empty.
	/// </summary>
	public Image[] settingsButtons;
	public Text[] settingsTexts;
	public Image selectButtonSettings;
	public Image defaultButtonSettings;
	/// <summary>
	/// On/off button pairs made interactable or not every frame by DoSettingsMenu, according to the
	/// live quality level.
	/// </summary>
	public Button settingsAntialiasingOff;
	public Button settingsAntialiasingOn;
	public Button settingsDynamicShadowsOff;
	public Button settingsDynamicShadowsOn;
	public Button settingsFogEffectsOff;
	public Button settingsFogEffectsOn;
	public Button settingsBloomEffectsOff;
	public Button settingsBloomEffectsOn;
	public Button settingsSunShaftsOff;
	public Button settingsSunShaftsOn;

	// Rate My App Screen
	[Header("Rate App Screen")]
	public bool doRateMyAppScreen = true;
	/// <summary>
	/// Forces the review screen at Start, but only when running inside the editor.
	/// </summary>
	public bool debugAlwaysShowReviewAppInEditor = false;
	/// <summary>
	/// Decided once in Start from the launch counter or the editor flag.
	/// </summary>
	private bool showRateApp = false;
	public Text rateText;
	public Image rateBackgroundBlack;
	public Image rateEventPanel;
	public Image rateLogo;
	public Image rateNeverButton;
	public Image rateRemindButton;
	public Image rateReviewButton;

	/// <summary>
	/// Guards PlayGame so the loader prefab is instantiated only once; nothing clears it.
	/// </summary>
	private bool PlayGameButtonOnce = false;
	
	/// <summary>
	/// Stores a bool as 1 or 0, since PlayerPrefs has no bool type.
	/// </summary>
	private void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    /// <summary>
    /// PlayerPrefs.GetInt reads a missing key as 0, so this returns false for unset keys.
    /// </summary>
    private bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }

    /// <summary>
    /// Returns defaultValue only when the key is absent; any stored value other than 1 reads as
    /// false.
    /// </summary>
    private bool GetBool(string name, bool defaultValue )
    {
        if( PlayerPrefs.HasKey(name) )
        {
            return GetBool(name);
        }
        
		return defaultValue;
    }

    //////////////
	// STEP INTO THE MAIN MENU SYSTEM
	//////////////
	IEnumerator Start()
    {
        // SetGraphics must run first, because it fills defaultQuality and maxQuality, which
        // SetDefaultGraphicsSettings below depends on.
        SetGraphics();
		
        // If player hasn't played the game, default all graphics settings so its pre-determined
        if( !PlayerPrefs.HasKey("USER_GRAPHICS_OPTIONS_ANTIALIASING") &&
            !PlayerPrefs.HasKey("USER_GRAPHICS_OPTIONS_DYNAMICSHADOWS") &&
            !PlayerPrefs.HasKey("USER_GRAPHICS_OPTIONS_FOG") &&
            !PlayerPrefs.HasKey("USER_GRAPHICS_OPTIONS_BLOOM") &&
            !PlayerPrefs.HasKey("USER_GRAPHICS_OPTIONS_SUNSHAFTS") )
        {
            // Runs only when none of the five keys exist. Its setters request sounds, but the
            // audio sources are not created until SetupAudio at the end of Start, so this step is
            // silent.
            SetDefaultGraphicsSettings(false);
        }

        // These per-key checks fill any key still missing when only some were saved. The defaults
        // match the fallbacks used by the GetGraphics methods.
        if( !PlayerPrefs.HasKey("USER_GRAPHICS_OPTIONS_ANTIALIASING"))
        {
            SetBool("USER_GRAPHICS_OPTIONS_ANTIALIASING", true);
        }

		if( !PlayerPrefs.HasKey("USER_GRAPHICS_OPTIONS_DYNAMICSHADOWS"))
        {
            SetBool("USER_GRAPHICS_OPTIONS_DYNAMICSHADOWS", true);
        }
		
		if( !PlayerPrefs.HasKey("USER_GRAPHICS_OPTIONS_FOG"))
        {
            SetBool("USER_GRAPHICS_OPTIONS_FOG", true);
        }

		if( !PlayerPrefs.HasKey("USER_GRAPHICS_OPTIONS_BLOOM"))
        {
            SetBool("USER_GRAPHICS_OPTIONS_BLOOM", false);
        }

		if( !PlayerPrefs.HasKey("USER_GRAPHICS_OPTIONS_SUNSHAFTS"))
        {
            SetBool("USER_GRAPHICS_OPTIONS_SUNSHAFTS", false);
        }

		// Launch counting stops for good once DONT_SHOW_RATE_APP exists; its stored value is never
		// read.
		if( !PlayerPrefs.HasKey("DONT_SHOW_RATE_APP") )
		{
			if( PlayerPrefs.HasKey("LAUNCHED") )
			{
				// Each Start adds one launch. For example, a stored 7 becomes 8 here and meets the
				// threshold below.
				int currentLaunches = PlayerPrefs.GetInt("LAUNCHED");
				int currentLaunchesPlusOne = currentLaunches + 1;
				PlayerPrefs.SetInt("LAUNCHED", currentLaunchesPlusOne);
			}
			else
			{
				PlayerPrefs.SetInt("LAUNCHED", 1);
			}

			// check if we have launches to show rate app
			if( PlayerPrefs.HasKey("LAUNCHED"))
			{
				// At 8 or more the review screen replaces the main menu. ReviewRemindMeLater
				// resets the counter to 0, so eight further launches are needed before it shows
				// again.
				if( PlayerPrefs.GetInt("LAUNCHED") >= 8)
				{
					showRateApp = true;
				}
			}
		}

		// Debug To Always Show My Review
		if( Application.isEditor )
		{
			if( debugAlwaysShowReviewAppInEditor )
			{
				showRateApp = true;	
			}
		}
		
		// make sure we ALWAYS do a TINY plane load
		if( planeLoaded == string.Empty )
		{
			planeLoaded = "MENUPLANE - A10C Thunderbolt";
		}

		// SHOW REVIEW SCREEN OR NOT BASED ON CRITERIA
		if( !showRateApp )
		{
			// go into menu flow
			state = MainMenuState.MainMenu;
			
			// turn on / off menus approriately
			mainMenuButtons.SetActive(true);
			// loaderPanel starts hidden and is shown again only by LoadPlane.
			loaderPanel.SetActive(false);
			selectAircraft.SetActive(false);
			selectLocation.SetActive(false);
			selectConditions.SetActive(false);
			selectSettings.SetActive(false);
			rateApp.SetActive(false);
			
			// fade up
			FadeInMenu();	
		}
		else
		{
			// go into menu flow
			state = MainMenuState.RateApp;
			
			// turn on / off menus approriately
			mainMenuButtons.SetActive(false);
			loaderPanel.SetActive(false);
			selectAircraft.SetActive(false);
			selectLocation.SetActive(false);
			selectConditions.SetActive(false);
			selectSettings.SetActive(false);
			rateApp.SetActive(true);
			
			// fade up
			FadeInReviewApp();	
		}

		
		// SETUP DEFAULT ELEMENTS
		
		// determine what plane to put here first
		if( PlayerPrefs.HasKey("PLANE_TO_LOAD_FOR_MENU") && PlayerPrefs.GetString("PLANE_TO_LOAD_FOR_MENU") != string.Empty)
		{
			// Restores the last confirmed preview. If the saved name equals planeLoaded, LoadPlane
			// skips the load and keeps the plane object already assigned on the component.
			DoSelectAircraft(PlayerPrefs.GetString("PLANE_TO_LOAD_FOR_MENU"));
		}
		else
		{
			// First run: saves the game path of the current index and the default preview name, so
			// both keys have values even if the player never confirms a choice.
			PlayerPrefs.SetString("PLANE_TO_LOAD", info[selectedAircraft].planeResourcesFilepath);
			PlayerPrefs.SetString("PLANE_TO_LOAD_FOR_MENU", planeLoaded);
		}

		// determine starting location for the world to auto-start in
		if( PlayerPrefs.HasKey("LOCATION_TO_LOAD_FOR_MENU") )
		{
			// The saved index is used directly, so it must still fall within locationInfo.
			// SelectLocationByID rewrites all three location keys.
			SelectLocationByID(PlayerPrefs.GetInt("LOCATION_TO_LOAD_FOR_MENU"));
		}
		else
		{
			// default to the 1st location
			SelectLocationByID(0);
		}
		
		
		// determine default conditions
		if( !PlayerPrefs.HasKey("CONDITIONS_TIME") )
		{
			// Condition keys are written only when missing, so later choices from the conditions
			// screen survive restarts.
			PlayerPrefs.SetInt("CONDITIONS_TIME", (int)Conditions.TimeOfDay.Dawn);
		}

		if( !PlayerPrefs.HasKey("CONDITIONS_WEATHER") )
		{
			PlayerPrefs.SetInt("CONDITIONS_WEATHER", (int)Conditions.Weather.Normal);
		}

		if( !PlayerPrefs.HasKey("CONDITIONS_CLOUDS") )
		{
			// 100 is the value that GetConditionsClouds labels Medium.
			PlayerPrefs.SetInt("CONDITIONS_CLOUDS", 100);
		}
		
		
		// Start Audio
		SetupAudio();
        
        // Wait for a second, then play the swoosh
        yield return new WaitForSeconds(1f);
        // Runs one second after Start begins, by which time the audio sources exist.
        PlayAudioTransitionSFX();
		
	}

    /// <summary>
    /// Picks a quality tier from the reported graphics memory plus 180. For example, 300 becomes
    /// 480 and lands in the 512 tier: every higher button is disabled and quality is capped at 0.
    /// 500 becomes 680, which disables only Ultra, with default and max 3. 600 becomes 780, which
    /// allows up to 4. The three lowest tiers give the same result.
    /// </summary>
    private void SetGraphics()
    {
        // Set to actual system VRAM
        vram = SystemInfo.graphicsMemorySize;
        mobileBuild = false;
        Debug.Log("MAIN MENU UI: Real VRAM detected on Android device: " + vram);

        // Make it fake extra memory depending on target profile
        vram = vram + 180;

        Debug.Log("MAIN MENU UI: Optimizing Graphics. VRAM profile calculated: " + vram);

        if (vram <= 128)
        {
            standardQualityButton.interactable = false;
            goodQualityButton.interactable = false;
            highQualityButton.interactable = false;
            ultraQualityButton.interactable = false;
            defaultQuality = 0;
            maxQuality = 0;
        }
        else if (vram <= 256)
        {
            goodQualityButton.interactable = false;
            highQualityButton.interactable = false;
            ultraQualityButton.interactable = false;
            standardQualityButton.interactable = false;
            defaultQuality = 0;
            maxQuality = 0;
        }
        else if (vram <= 512)
        {
            highQualityButton.interactable = false;
            ultraQualityButton.interactable = false;
            standardQualityButton.interactable = false;
            goodQualityButton.interactable = false;
            defaultQuality = 0;
            maxQuality = 0;
        }
        else if (vram <= 756)
        {
            ultraQualityButton.interactable = false;
            defaultQuality = 3;
            maxQuality = 3;
        }
        else
        {
            defaultQuality = 3;
            maxQuality = 4;
        }
    }

	
	
	//////////////
	// AUDIO SYSTEM
	//////////////
	void SetupAudio()
	{
		// INSTANTIATE SOUNDTRACK
		musicAudioSource = gameObject.AddComponent<AudioSource>();
		// Music loops at soundtrackVolume. With no soundtrack assigned, the source exists but
		// stays silent.
		musicAudioSource.loop = true;
		musicAudioSource.playOnAwake = false;
		musicAudioSource.volume = soundtrackVolume;
		
		if( soundtrack != null )
		{
			musicAudioSource.clip = soundtrack;
			musicAudioSource.Play();	
		}
		
		
		// INSTANTIATE SFX
		sfxAudioSource = gameObject.AddComponent<AudioSource>();
		sfxAudioSource.loop = false;
		sfxAudioSource.playOnAwake = false;
		
		// The select clip is only a starting value; PlayAudioSFX and PlayAudioScrollSFX assign
		// their own clip before every play.
		if( selectSFX != null )
		{
			sfxAudioSource.clip = selectSFX;
		}
		
		// INSTANTIATE TRANSITION SFX
		transitionAudioSource = gameObject.AddComponent<AudioSource>();
		transitionAudioSource.loop = false;
		transitionAudioSource.playOnAwake = false;
		
		if( transitionSFX != null )
		{
			transitionAudioSource.clip = transitionSFX;
		}
	}
	
	/// <summary>
	/// Reassigns the shared SFX source to the select clip before playing, because the scroll sound
	/// may have replaced it.
	/// </summary>
	public void PlayAudioSFX()
	{
		if( sfxAudioSource != null && selectSFX != null )
		{
			sfxAudioSource.clip = selectSFX;
			sfxAudioSource.Play();
		}
	}
	
	/// <summary>
	/// Uses the same source as PlayAudioSFX, so a scroll sound interrupts a select sound that is
	/// still playing, and the reverse.
	/// </summary>
	public void PlayAudioScrollSFX()
	{
		if( sfxAudioSource != null && scrollSFX != null )
		{
			sfxAudioSource.clip = scrollSFX;
			sfxAudioSource.Play();
		}
	}
	
	/// <summary>
	/// Does nothing until SetupAudio has run, which is why Start delays its own call by a second.
	/// </summary>
	public void PlayAudioTransitionSFX()
	{
		if( transitionAudioSource != null && transitionSFX != null )
		{
			transitionAudioSource.clip = transitionSFX;
			transitionAudioSource.Play();
		}
	}
	
	
	//////////////
	// ANIMATION TRANSITION SYSTEM
	//////////////
	IEnumerator FadeElement(Image button, float startAlpha, float endAlpha, float delay, System.Action response)
	{
		// Fades only the alpha, keeping RGB, with MoveTowards and a step of Time.deltaTime, which
		// is one alpha unit per second. For example, a 0 to 1 fade with delay 1.25 ends about 2.25
		// seconds after it starts.
		bool responseLimiter = false;
		// The start alpha is applied at once, before the delay, so delayed elements hold that
		// alpha while they wait.
		button.color = new Color(button.color.r, button.color.g, button.color.b, startAlpha);
		
		if( delay > 0f )
		{
			yield return new WaitForSeconds(delay);
		}

		// MoveTowards lands exactly on endAlpha, so this equality test ends the loop.
		while( button.color.a != endAlpha )
		{
			float newAlpha = Mathf.MoveTowards(button.color.a, endAlpha, Time.deltaTime);
			button.color = new Color(button.color.r, button.color.g, button.color.b, newAlpha);
			yield return 0;
		}
		
		// When a callback is given, menuIsTransitioning is cleared before it runs. Callbacks are
		// passed only on the last element of each screen's fade.
		if( !responseLimiter && response != null )
		{
			menuIsTransitioning = false;
			responseLimiter = true;
			response();
		}
	}
	
	
	/// <summary>
	/// Text counterpart of FadeElement with the same timing. A null Text ends the coroutine at
	/// once, and any response callback is then never called.
	/// </summary>
	IEnumerator FadeElementText(Text t, float startAlpha, float endAlpha, float delay, System.Action response)
	{
		bool responseLimiter = false;
		
		if( t != null )
		{
			t.color = new Color(t.color.r, t.color.g, t.color.b, startAlpha);
			
			if( delay > 0f )
			{
				yield return new WaitForSeconds(delay);
			}
			
			while( t.color.a != endAlpha )
			{
				float newAlpha = Mathf.MoveTowards(t.color.a, endAlpha, Time.deltaTime);
				t.color = new Color(t.color.r, t.color.g, t.color.b, newAlpha);
				yield return 0;
			}
			
			if( !responseLimiter && response != null )
			{
				menuIsTransitioning = false;
				responseLimiter = true;
				response();
			}
		}
	}
	
	
	/// <summary>
	/// Staggers the main menu elements 0.25 seconds apart and passes StateHasFadedIn to flyButton,
	/// which starts last and so finishes last. Within the first second after the scene loads, every
	/// delay is one second longer, so the first fade in ends about 3 seconds in instead of 2.
	/// </summary>
	void FadeInMenu()
	{
		menuIsTransitioning = true;
		
		if( Time.timeSinceLevelLoad < 1f )
		{
            if( showNews )
            {
                StartCoroutine(FadeElement(newsBackground, 0f, 1f, 1f, null));
                StartCoroutine(FadeElementText(newsText, 0f, 1f, 1f, null));
            }
            StartCoroutine(FadeElement(fuLogo, 0f, 1f, 1f, null));
            StartCoroutine(FadeElement(aircraftButton, 0f, 1f, 1f, null));
			StartCoroutine(FadeElement(locationButton, 0f, 1f, 1.25f, null));
			StartCoroutine(FadeElement(conditionsButton, 0f, 1f, 1.50f, null));
			StartCoroutine(FadeElement(settingsButton, 0f, 1f, 1.75f, null));
			StartCoroutine(FadeElement(flyButton, 0f, 1f, 2.00f, StateHasFadedIn));
		}
		else
		{
			if( showNews )
			{
				StartCoroutine(FadeElement(newsBackground, 0f, 1f, 1f, null));
				StartCoroutine(FadeElementText(newsText, 0f, 1f, 1f, null));
			}
			StartCoroutine(FadeElement(fuLogo, 0f, 1f, 0f, null));
            StartCoroutine(FadeElement(aircraftButton, 0f, 1f, 0f, null));
			StartCoroutine(FadeElement(locationButton, 0f, 1f, .25f, null));
			StartCoroutine(FadeElement(conditionsButton, 0f, 1f, .50f, null));
			StartCoroutine(FadeElement(settingsButton, 0f, 1f, .75f, null));
			StartCoroutine(FadeElement(flyButton, 0f, 1f, 1.00f, StateHasFadedIn));
		}
	}
	
	
	/// <summary>
	/// Fades from full alpha with the same 0.25 second stagger. flyButton, delayed 1 second,
	/// finishes about 2 seconds in and triggers StateHasFadedOut. The undelayed news elements are
	/// gone after one second.
	/// </summary>
	void FadeOutMenu(MainMenuState newStateToFadeInto)
	{
		// when we figure out our state to change to, setup and allow
		// the animation to play out
		
		// if the animation has said it has finished playing, 
		// do the actual enable / disable 
		
		stateToFadeInto = newStateToFadeInto;
		menuIsTransitioning = true;
		

		if( showNews )
		{
			StartCoroutine(FadeElement(newsBackground, 1f, 0f, 0f, null));
			StartCoroutine(FadeElementText(newsText, 1f, 0f, 0f, null));
		}
		StartCoroutine(FadeElement(fuLogo, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(aircraftButton, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(locationButton, 1f, 0f, .25f, null));
		StartCoroutine(FadeElement(conditionsButton, 1f, 0f, .50f, null));
		StartCoroutine(FadeElement(settingsButton, 1f, 0f, .75f, null));
		StartCoroutine(FadeElement(flyButton, 1f, 0f, 1.00f, StateHasFadedOut));
	}
	
	
	/// <summary>
	/// Moves upperUIPanel to y 220 first, so it starts near its hidden 250 offset; DoAircraftMenu
	/// then slides it to 0 as backButton's alpha rises. All six fades start together, and
	/// rightArrowButton carries StateHasFadedIn.
	/// </summary>
	void FadeInAircraft()
	{
		menuIsTransitioning = true;
		upperUIPanel.anchoredPosition = new Vector2(upperUIPanel.anchoredPosition.x, 220f);
		
		StartCoroutine(FadeElement(backButton, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(BuyButton, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(selectButton, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(restoreButton, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(leftArrowButton, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(rightArrowButton, 0f, 1f, 0f, StateHasFadedIn));
		
	}
	
	
	/// <summary>
	/// Every element fades with no delay, so all finish together after about one second. The
	/// rightArrowButton fade carries the callback that swaps screens.
	/// </summary>
	void FadeOutAircraft(MainMenuState newStateToFadeInto)
	{
		stateToFadeInto = newStateToFadeInto;
		menuIsTransitioning = true;

		StartCoroutine(FadeElement(backButton, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(BuyButton, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(selectButton, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(restoreButton, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(leftArrowButton, 1f, 0f, 0f, null));
        StartCoroutine(FadeElement(rightArrowButton, 1f, 0f, 0f, StateHasFadedOut));
	}
	
	
	/// <summary>
	/// Same pattern as FadeInAircraft for the location screen. selectButtonLocation carries the
	/// callback, and its alpha drives the panel slide in DoLocationMenu.
	/// </summary>
	void FadeInLocation()
	{
		menuIsTransitioning = true;
		upperUIPanelLocation.anchoredPosition = new Vector2(upperUIPanelLocation.anchoredPosition.x, 220f);
		
		StartCoroutine(FadeElement(backgroundImageLocation, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(bottomUIImage, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(leftArrowButtonLocation, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(rightArrowButtonLocation, 0f, 1f, 0f, null));
		StartCoroutine(FadeElementText(statsLocation, 0f, 1f, 0f, null));
        StartCoroutine(FadeElement(selectButtonLocation, 0f, 1f, 0f, StateHasFadedIn));
		
	}
	
	
	/// <summary>
	/// Fades the location screen out in one second; the last fade started, on selectButtonLocation,
	/// calls StateHasFadedOut.
	/// </summary>
	void FadeOutLocation(MainMenuState newStateToFadeInto)
	{
		stateToFadeInto = newStateToFadeInto;
		menuIsTransitioning = true;

		StartCoroutine(FadeElement(backgroundImageLocation, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(bottomUIImage, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(leftArrowButtonLocation, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(rightArrowButtonLocation, 1f, 0f, 0f, null));
		StartCoroutine(FadeElementText(statsLocation, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(selectButtonLocation, 1f, 0f, 0f, StateHasFadedOut));
	}
	
	
	/// <summary>
	/// Fades the fixed conditions images plus every entry of the optional button and text arrays.
	/// selectButtonConditions is started last and carries StateHasFadedIn.
	/// </summary>
	void FadeInConditions()
	{
		menuIsTransitioning = true;
		
		StartCoroutine(FadeElement(backgroundImageConditions, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(bottomUIImageConditions, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(upperUIImageConditions, 0f, 1f, 0f, null));
		StartCoroutine(FadeElementText(statsCondition, 0f, 1f, 0f, null));
		
		// LOOP THROUGH DYNAMIC UI ELEMENTS
		if( conditionButtons != null && conditionButtons.Length > 0 )
		{
			foreach( Image button in conditionButtons )
			{
				StartCoroutine(FadeElement(button, 0f, 1f, 0f, null));
			}
		}
		
		// LOOP THROUGH DYNAMIC UI ELEMENTS
		if( conditionTexts != null && conditionTexts.Length > 0 )
		{
			foreach( Text t in conditionTexts )
			{
				StartCoroutine(FadeElementText(t, 0f, 1f, 0f, null));
			}
		}
		
		
        StartCoroutine(FadeElement(selectButtonConditions, 0f, 1f, 0f, StateHasFadedIn));
		
	}
	
	
	/// <summary>
	/// Mirror of FadeInConditions, going from 1 to 0; the callback on selectButtonConditions
	/// switches screens.
	/// </summary>
	void FadeOutConditions(MainMenuState newStateToFadeInto)
	{
		stateToFadeInto = newStateToFadeInto;
		menuIsTransitioning = true;
		
		StartCoroutine(FadeElement(backgroundImageConditions, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(bottomUIImageConditions, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(upperUIImageConditions, 1f, 0f, 0f, null));
		StartCoroutine(FadeElementText(statsCondition, 1f, 0f, 0f, null));
		
		// LOOP THROUGH DYNAMIC UI ELEMENTS
		if( conditionButtons != null && conditionButtons.Length > 0 )
		{
			foreach( Image button in conditionButtons )
			{
				StartCoroutine(FadeElement(button, 1f, 0f, 0f, null));
			}
		}
		
		// LOOP THROUGH DYNAMIC UI ELEMENTS
		if( conditionTexts != null && conditionTexts.Length > 0 )
		{
			foreach( Text t in conditionTexts )
			{
				StartCoroutine(FadeElementText(t, 1f, 0f, 0f, null));
			}
		}
		StartCoroutine(FadeElement(selectButtonConditions, 1f, 0f, 0f, StateHasFadedOut));
	}
	
	
	/// <summary>
	/// Like FadeInConditions, but it also fades defaultButtonSettings; selectButtonSettings carries
	/// the callback.
	/// </summary>
	void FadeInSettings()
	{
		menuIsTransitioning = true;
		
		StartCoroutine(FadeElement(backgroundImageSettings, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(bottomUIImageSettings, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(upperUIImageSettings, 0f, 1f, 0f, null));
		StartCoroutine(FadeElementText(statsSettings, 0f, 1f, 0f, null));
		
		// LOOP THROUGH DYNAMIC UI ELEMENTS
		if( settingsButtons != null && settingsButtons.Length > 0 )
		{
			foreach( Image button in settingsButtons )
			{
				StartCoroutine(FadeElement(button, 0f, 1f, 0f, null));
			}
		}
		
		// LOOP THROUGH DYNAMIC UI ELEMENTS
		if( settingsTexts != null && settingsTexts.Length > 0 )
		{
			foreach( Text t in settingsTexts )
			{
				StartCoroutine(FadeElementText(t, 0f, 1f, 0f, null));
			}
		}
		
		StartCoroutine(FadeElement(defaultButtonSettings, 0f, 1f, 0f, null));
		StartCoroutine(FadeElement(selectButtonSettings, 0f, 1f, 0f, StateHasFadedIn));
	}
	
	
	/// <summary>
	/// Mirror of FadeInSettings; StateHasFadedOut runs after selectButtonSettings reaches 0.
	/// </summary>
	void FadeOutSettings(MainMenuState newStateToFadeInto)
	{
		stateToFadeInto = newStateToFadeInto;
		menuIsTransitioning = true;
		
		StartCoroutine(FadeElement(backgroundImageSettings, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(bottomUIImageSettings, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(upperUIImageSettings, 1f, 0f, 0f, null));
		StartCoroutine(FadeElementText(statsSettings, 1f, 0f, 0f, null));
		
		// LOOP THROUGH DYNAMIC UI ELEMENTS
		if( settingsButtons != null && settingsButtons.Length > 0 )
		{
			foreach( Image button in settingsButtons )
			{
				StartCoroutine(FadeElement(button, 1f, 0f, 0f, null));
			}
		}
		
		// LOOP THROUGH DYNAMIC UI ELEMENTS
		if( settingsTexts != null && settingsTexts.Length > 0 )
		{
			foreach( Text t in settingsTexts )
			{
				StartCoroutine(FadeElementText(t, 1f, 0f, 0f, null));
			}
		}
		StartCoroutine(FadeElement(defaultButtonSettings, 1f, 0f, 0f, null));
        StartCoroutine(FadeElement(selectButtonSettings, 1f, 0f, 0f, StateHasFadedOut));
	}

	/// <summary>
	/// Every element waits 2 seconds before fading, so the review panel is fully shown about 3
	/// seconds after the call, with StateHasFadedIn on rateReviewButton.
	/// </summary>
	void FadeInReviewApp()
	{
		menuIsTransitioning = true;
		
		StartCoroutine(FadeElement(rateBackgroundBlack, 0f, 1f, 2f, null));
		StartCoroutine(FadeElement(rateEventPanel, 0f, 1f, 2f, null));
		StartCoroutine(FadeElement(rateLogo, 0f, 1f, 2f, null));
		StartCoroutine(FadeElementText(rateText, 0f, 1f, 2f, null));
		StartCoroutine(FadeElement(rateNeverButton, 0f, 1f, 2f, null));
		StartCoroutine(FadeElement(rateRemindButton, 0f, 1f, 2f, null));
		StartCoroutine(FadeElement(rateReviewButton, 0f, 1f, 2f, StateHasFadedIn));
	}
	
	/// <summary>
	/// Undelayed one-second fade out; the callback on rateReviewButton hands over to DoChangeState.
	/// </summary>
	void FadeOutReviewApp(MainMenuState newStateToFadeInto)
	{
		stateToFadeInto = newStateToFadeInto;
		menuIsTransitioning = true;
		
		StartCoroutine(FadeElement(rateBackgroundBlack, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(rateEventPanel, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(rateLogo, 1f, 0f, 0f, null));
		StartCoroutine(FadeElementText(rateText, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(rateNeverButton, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(rateRemindButton, 1f, 0f, 0f, null));
		StartCoroutine(FadeElement(rateReviewButton, 1f, 0f, 0f, StateHasFadedOut));
	}
	
	
	/// <summary>
	/// Callback given to the last fade of each FadeIn method; FadeElement has already cleared
	/// menuIsTransitioning before calling it.
	/// </summary>
	void StateHasFadedIn()
	{	
		// fade state is done
		Debug.Log("State Has Faded In!");
		
		// enable UI interactions
		menuIsTransitioning = false;
	}
	
	
	/// <summary>
	/// Second half of a screen change: DoChangeState swaps the active parent and starts the next
	/// FadeIn, which sets menuIsTransitioning again until that fade ends.
	/// </summary>
	void StateHasFadedOut()
	{
		// fade state is done
		Debug.Log("State Has Faded Out!");
		
		// disable UI interactions
		menuIsTransitioning = false;
		
		// allow the state to change
		DoChangeState();
	}
	
	
	/// <summary>
	/// Entry point for buttons, taking the state's name as a string. The select sound plays even
	/// when the request is ignored. A request made during a transition, or with a string matching
	/// no state name, does nothing.
	/// </summary>
	public void ChangeState( string newState )
	{
		PlayAudioSFX();
		
		if( !menuIsTransitioning )
		{
			// NOTE: this is tranferable across platforms
			// just call state changes through menu code
			// and this will work in Editor or on World Space Canvas
			if( newState == "MainMenu" )
			{
				SetupFadeOut( MainMenuState.MainMenu );
			}
			else if( newState == "SelectAircraft" )
			{
				SetupFadeOut( MainMenuState.SelectAircraft );
			}
			else if( newState == "SelectLocation" )
			{
				SetupFadeOut( MainMenuState.SelectLocation );
			}
			else if( newState == "SelectConditions" )
			{
				SetupFadeOut( MainMenuState.SelectConditions );
			}
			else if( newState == "SelectSettings" )
			{
				SetupFadeOut( MainMenuState.SelectSettings );
			}
			else if( newState == "RateApp" )
			{
				SetupFadeOut( MainMenuState.RateApp );
			}
		}
	}
	
	
	/// <summary>
	/// Fades out whichever screen is current. The target is stored by that FadeOut method and
	/// applied only when its fade completes. Asking for the current state still runs the full fade
	/// out and back in.
	/// </summary>
	void SetupFadeOut( MainMenuState newStateToFadeInto )
	{
		PlayAudioTransitionSFX();
		
		if( state == MainMenuState.MainMenu )
		{
			FadeOutMenu( newStateToFadeInto );
		}
		else if( state == MainMenuState.SelectAircraft )
		{
			FadeOutAircraft( newStateToFadeInto );
		}
		else if( state == MainMenuState.SelectLocation )
		{
			FadeOutLocation( newStateToFadeInto );
		}
		else if( state == MainMenuState.SelectConditions )
		{
			FadeOutConditions( newStateToFadeInto );
		}
		else if( state == MainMenuState.SelectSettings )
		{
			FadeOutSettings( newStateToFadeInto );
		}
		else if( state == MainMenuState.RateApp )
		{
			FadeOutReviewApp( newStateToFadeInto );
		}
	}
	
	
	/// <summary>
	/// All six parents are turned off first, so only the target's parent is active afterwards. The
	/// backdrop fade starts from its current alpha, so it never jumps: going to the main menu
	/// brings it to 1, and going anywhere else takes it to 0.
	/// </summary>
	void DoChangeState()
	{
		// play SFX
		PlayAudioTransitionSFX();
		
		// turn off all menus
		mainMenuButtons.SetActive(false);
		selectAircraft.SetActive(false);
		selectLocation.SetActive(false);
		selectConditions.SetActive(false);
		selectSettings.SetActive(false);
		rateApp.SetActive(false);

		// enable the next menu
		if( stateToFadeInto == MainMenuState.MainMenu )
		{
			// fade up main panel bg
			StartCoroutine( 
                FadeElement(mainBackground, mainBackground.color.a, 1f, 0f, null) );
			
			mainMenuButtons.SetActive(true);
			state = MainMenuState.MainMenu;
			FadeInMenu();
		}
		
		if( stateToFadeInto == MainMenuState.SelectAircraft )
		{
			// fade out main panel bg
			StartCoroutine(
                FadeElement(mainBackground, mainBackground.color.a, 0f, 0f, null) );
			
			selectAircraft.SetActive(true);
			state = MainMenuState.SelectAircraft;
			FadeInAircraft();
		}
		
		if( stateToFadeInto == MainMenuState.SelectLocation )
		{
			// fade out main panel bg
			StartCoroutine(
                FadeElement(mainBackground, mainBackground.color.a, 0f, 0f, null) );
			
			selectLocation.SetActive(true);
			state = MainMenuState.SelectLocation;
			FadeInLocation();
		}
		
		if( stateToFadeInto == MainMenuState.SelectConditions )
		{
			// fade out main panel bg
			StartCoroutine(
                FadeElement(mainBackground, mainBackground.color.a, 0f, 0f, null) );
			
			selectConditions.SetActive(true);
			state = MainMenuState.SelectConditions;
			FadeInConditions();
		}
		
		if( stateToFadeInto == MainMenuState.SelectSettings )
		{
			// fade out main panel bg
			StartCoroutine(
                FadeElement(mainBackground, mainBackground.color.a, 0f, 0f, null) );
			
			selectSettings.SetActive(true);
			state = MainMenuState.SelectSettings;
			FadeInSettings();
		}

		if( stateToFadeInto == MainMenuState.RateApp )
		{
			// fade out main panel bg
			StartCoroutine(
                FadeElement(mainBackground, mainBackground.color.a, 0f, 0f, null) );
			
			rateApp.SetActive(true);
			state = MainMenuState.RateApp;
			FadeInReviewApp();
		}
	}
	
	
	//////////////
	// MENU SYSTEM IN UPDATE
	//////////////
	void Update()
	{
		// Update must handle animation states
		// for top nav mostly, and for the begin button
		
		// Its a state machine - switches based on the active state
		if( state == MainMenuState.MainMenu )
		{
			// Each branch only animates or relabels its own screen; screen switches happen through
			// the fade callbacks, not here.
			DoMainMenu();
		}
		else if( state == MainMenuState.SelectAircraft )
		{
			DoAircraftMenu();
		}
		else if( state == MainMenuState.SelectLocation )
		{
			DoLocationMenu();
		}
		else if( state == MainMenuState.SelectConditions )
		{
			DoConditionsMenu();
		}
		else if( state == MainMenuState.SelectSettings )
		{
			DoSettingsMenu();
		}
		else if( state == MainMenuState.RateApp )
		{
		}
	}
	
	/// <summary>
	/// Slides the button panel horizontally by 500 × (1 − alpha): alpha 0 puts it 500 units right,
	/// 0.5 puts it at 250 and 1 at 0. While fading in, the first-fading aircraftButton sets the
	/// pace. Otherwise the last-fading flyButton does, so on fade out the panel slides only once
	/// flyButton starts to fade.
	/// </summary>
	void DoMainMenu()
	{
		// if we are going into the main menu handle dynamics
		// if we are have just come into the main menu visually
		// this stuff below isn't needed... because they are all
		// doing the exact same thing and getting the same
		// animation curve values only differ by timing
		if( stateToFadeInto == MainMenuState.MainMenu && menuIsTransitioning == true )
		{
			// trigger the visual rect transform effects based on the buttons
			// they are now always reliable because they're in a csharp code block
			canvasMenuAlpha = aircraftButton.color.a;
		}
		else
		{
			// hacky way to trigger visual dynamics to complete themselves
			// instead of using a function
			canvasMenuAlpha = flyButton.color.a;
		}
		
		// this is what makes them do their thing
		mainMenuButtonPanel.anchoredPosition = 
			new Vector2( 500f * (1f-canvasMenuAlpha), mainMenuButtonPanel.anchoredPosition.y );
		
	}
	
	
	/// <summary>
	/// At index 0 only the left arrow is hidden, and at the last index only the right; both
	/// reappear at any middle index. The loader fill ping-pongs from 0 to 1 and back every 2
	/// seconds. The upper panel sits at y = 250 × (1 − backButton alpha).
	/// </summary>
	void DoAircraftMenu()
	{
		// handle arrow disabling
		if( selectedAircraft == 0 )
		{
			leftArrowButton.gameObject.SetActive(false);
		}
		else if( selectedAircraft == (info.Length - 1))
		{
			rightArrowButton.gameObject.SetActive(false);
		}
		else
		{
			leftArrowButton.gameObject.SetActive(true);
			rightArrowButton.gameObject.SetActive(true);
		}
		
		// visually indicate which button is highlighted  
		if( !isLoadingPlane )
		{
			// Highlighting is skipped while a plane loads, which leaves the previous highlight
			// visible.
			int count = 0;
			
			foreach( AircraftInfo a in info )
			{
				if( selectedAircraft == count )
				{
					a.buttonImage.color = new Color(1f,1f,1f,1f);
				}
				else
				{
					a.buttonImage.color = new Color(1f,1f,1f,0.333f);
				}
				
				count = count + 1;
			}
		}
		
		
		// update the loader circle
		loaderCircle.fillAmount = Mathf.PingPong(Time.time, 1f);
		
		// trigger the visual RectTransform effects:
		// they are now always reliable because they're in a csharp code block
		canvasMenuAlpha = backButton.color.a;
		
		// this is what makes them do their thing
		upperUIPanel.anchoredPosition = 
			new Vector2( upperUIPanel.anchoredPosition.x, 250f * (1f-canvasMenuAlpha) );
		
		// update aircraft stats
		UpdateAircraftStats();

	}
	
	
	/// <summary>
	/// Derives selectedAircraft from the preview name rather than the reverse, and runs every frame
	/// on the aircraft screen. While a load is pending, planeLoaded still names the previous
	/// prefab, so the index snaps back to that plane until LoadPlane finishes. An unknown name
	/// keeps the current index.
	/// </summary>
	public void UpdateAircraftStats()
	{
		// update the stats panel based on the currently loaded plane
		if( planeLoaded == "MENUPLANE - A10C Thunderbolt")
		{
			selectedAircraft = 0;
		}
		else if( planeLoaded == "MENUPLANE - Pitts" )
		{
			selectedAircraft = 1;
		}
		else if( planeLoaded == "MENUPLANE - Challenger")
		{
			selectedAircraft = 2;
		}
		else if( planeLoaded == "MENUPLANE - Lancer H5" )
		{
			selectedAircraft = 3;
		}
		else if( planeLoaded == "MENUPLANE - Douglas DC3" )
		{
			selectedAircraft = 4;
		}
		else if( planeLoaded == "MENUPLANE - Curtis P40E" )
		{
			selectedAircraft = 5;
		}
		else if( planeLoaded == "MENUPLANE - Robin DR400" )
		{
			selectedAircraft = 6;
		}
		else if( planeLoaded == "MENUPLANE - F18" )
		{
			selectedAircraft = 7;
		}
		
		// If the index lies beyond the info array, the previous text stays in place.
		if( info != null && selectedAircraft < info.Length )
		{
			stats.text = "<b><size=24>" + info[selectedAircraft].aircraft + "</size></b>" +
				"\n\nMax Speed:" +
					"<i> <b><color=yellow>" + info[selectedAircraft].maxSpeed + "</color></b></i>" + 
				"\nWingspan:" +
					"<i> <b><color=yellow>" + info[selectedAircraft].wingspan + "</color></b></i>" +
				"\n\n<i><b><size=12>" + info[selectedAircraft].info + "</size></b></i>";
		}
	}

	
	/// <summary>
	/// Ignored while a plane loads and at the last index. Otherwise it advances the index, starts
	/// the preview load and scrolls the list.
	/// </summary>
	public void SelectNextAircraft()
	{
		// select the next plane to load
		if( !isLoadingPlane )
		{
			if( selectedAircraft < (info.Length-1) )
			{
				selectedAircraft = selectedAircraft + 1;
				SelectAircraftByID();
				PlayAudioScrollSFX();
			}
		}
	}
	
	
	/// <summary>
	/// Mirror of SelectNextAircraft, stopping at index 0.
	/// </summary>
	public void SelectPreviousAircraft()
	{
		// select the previous plane to load
		if( !isLoadingPlane )
		{
			if( selectedAircraft > 0 )
			{
				selectedAircraft = selectedAircraft - 1;
				SelectAircraftByID();
				PlayAudioScrollSFX();
			}
		}
	}
	
	
	/// <summary>
	/// Indexes 0 to 7 each map to one preview prefab name. Any other index leaves willLoad empty,
	/// which DoSelectAircraft ignores, though the list still scrolls.
	/// </summary>
	void SelectAircraftByID()
	{
		// select the preview plane and save the plane to load
		string willLoad = string.Empty;

		if( selectedAircraft == 0 )
		{
			willLoad = "MENUPLANE - A10C Thunderbolt";
		}
		else if( selectedAircraft == 1 )
		{
			willLoad = "MENUPLANE - Pitts";
		}
		else if( selectedAircraft == 2 )
		{
			willLoad = "MENUPLANE - Challenger";
		}
		else if( selectedAircraft == 3 )
		{
			willLoad = "MENUPLANE - Lancer H5";
		}
		else if( selectedAircraft == 4 )
		{
			willLoad = "MENUPLANE - Douglas DC3";
		}
		else if( selectedAircraft == 5 )
		{
			willLoad = "MENUPLANE - Curtis P40E";
		}
		else if( selectedAircraft == 6 )
		{
			willLoad = "MENUPLANE - Robin DR400";
		}
		else if( selectedAircraft == 7 )
		{
			willLoad = "MENUPLANE - F18";
		}
		
		// trigger the loading of that plane
		DoSelectAircraft(willLoad);
		
		
		// trigger the scrolling of the aircraft container
		StopCoroutine("ScrollToSelectedAircraft");
		// Started by name so that the StopCoroutine call above can stop a scroll still running
		// before the new one begins.
		StartCoroutine("ScrollToSelectedAircraft");
	}
	
	
	/// <summary>
	/// Target x is −130 × index, with the index clamped to info.Length − 4. With 8 aircraft the
	/// clamp is 4, so index 6 targets −520. The list moves 520 units per second until it lands
	/// exactly on the target.
	/// </summary>
	IEnumerator ScrollToSelectedAircraft()
	{
		// IF ITS ASSIGNED
		if( planeSelectContent != null )
		{
			// THIS IS THE TARGET WE WANT TO BECOME
			Vector2 newTargetPosition = 
				new Vector2( -130 * Mathf.Clamp(selectedAircraft, 0, (info.Length-4)), planeSelectContent.anchoredPosition.y );
			
			if( planeSelectContent != null )
			{
				// WE WILL UPDATE OUR POSITION UNTIL IT == MY TARGET
				while( planeSelectContent.anchoredPosition != newTargetPosition )
				{
					// MOVE TOWARDS THIS POSITION WITH THIS SPEED
					planeSelectContent.anchoredPosition = 
						Vector2.MoveTowards(
							planeSelectContent.anchoredPosition, 
							newTargetPosition, 
							520 * Time.deltaTime);
					
					yield return 0;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Writes the two keys Start reads back: the game prefab path from info, and the preview name
	/// for the next menu visit.
	/// </summary>
	public void confirmSelectAircraft()
	{
		// this gets called by the actual UI button
		// confirming our selection of the aircraft
		PlayerPrefs.SetString("PLANE_TO_LOAD", info[selectedAircraft].planeResourcesFilepath);
		PlayerPrefs.SetString("PLANE_TO_LOAD_FOR_MENU", planeLoaded);
	}
	
	
	/// <summary>
	/// If the Load/LoadLevel prefab is absent, nothing is instantiated, but the guard stays set and
	/// the music still fades.
	/// </summary>
	public void PlayGame()
	{
		if( !PlayGameButtonOnce )
		{
			PlayGameButtonOnce = true;
			
			// create the loading screen and let it handle the level transition logic
			GameObject loadGame = Resources.Load("Load/LoadLevel") as GameObject;
			
			// INSTANTIATE THE GAME
			if( loadGame != null )
			{
				Instantiate(loadGame);
			}
			
			PlayAudioSFX();
			StartCoroutine("FadeOutMusic");
		}
	}
	
	
	/// <summary>
	/// Lowers the volume by Time.deltaTime each frame, about one unit per second, so the default
	/// 0.7 reaches 0 in roughly 0.7 seconds; the source is then stopped. PlayGame starts this
	/// coroutine by name.
	/// </summary>
	IEnumerator FadeOutMusic()
	{
		// let the new volume method take over
		if( musicAudioSource != null && musicAudioSource.isPlaying == true )
		{
			while( musicAudioSource.volume > 0 )
			{
				musicAudioSource.volume = musicAudioSource.volume -= Time.deltaTime;
				yield return 0;
			}
			
			musicAudioSource.Stop();
		}
	}
	
	
	/// <summary>
	/// Empty names and requests made during a load are dropped. LoadPlane sets isLoadingPlane
	/// before its first yield, so the flag takes effect within this call.
	/// </summary>
	public void DoSelectAircraft( string planeToLoad )
	{
		if( planeToLoad != string.Empty )
		{
			if( !isLoadingPlane )
			{
				PlayAudioSFX();
				
				// Select Plane & Preview
				newPlaneToLoad = planeToLoad;
				
				// begin loader coroutine
				StopCoroutine(LoadPlane());
				StartCoroutine(LoadPlane());
			}
		}
	}
	
	
	/// <summary>
	/// Shows loaderPanel for the whole run, even when the requested name is already loaded and
	/// nothing is streamed. A failed load logs the path and leaves thePlane and planeLoaded
	/// unchanged.
	/// </summary>
	IEnumerator LoadPlane()
	{
		// begin the loader & clear the old model
		isLoadingPlane = true;
		loaderPanel.SetActive(true);
		
		
		// load the new plane
		if( planeLoaded != newPlaneToLoad )
		{
			// The path is loadPrefix plus the name: MainMenu/Planes/ followed by one of the prefab
			// names from SelectAircraftByID.
			ResourceRequest request = Resources.LoadAsync(loadPrefix + newPlaneToLoad);
			
			yield return request;
			
			if (request != null && request.isDone && request.asset != null)
			{
				// destroy the old plane
				Destroy(thePlane);
				
				// preview the new plane
				planeLoaded = newPlaneToLoad;
				// Instantiated under the pivot with the pivot's world position and rotation
				// applied, which replaces the prefab's own placement.
				thePlane = Instantiate(request.asset) as GameObject;
				thePlane.transform.parent = thePlanePivot;
				thePlane.transform.position = thePlanePivot.position;
				thePlane.transform.rotation = thePlanePivot.rotation;
				
				// free the memory
				Resources.UnloadUnusedAssets();
			}
			else
			{
				Debug.Log("Something went wrong streaming: " + loadPrefix + newPlaneToLoad);
			}
		}
		
		
		// hide loader & move on
		loaderPanel.SetActive(false);
		// Cleared last, so the highlight and arrows stay frozen until the loader panel is hidden.
		isLoadingPlane = false;
	}

	
	/// <summary>
	/// Arrow hiding and highlighting follow the same rules as DoAircraftMenu, but without a loading
	/// guard. The background tilts between 40 and 50 degrees on x, a round trip every 40 seconds,
	/// and between 0 and 5 degrees on y, every 20 seconds. The upper panel sits at y = 250 × (1 −
	/// selectButtonLocation alpha).
	/// </summary>
	void DoLocationMenu()
	{
		// handle arrow disabling
		if( selectedLocation == 0 )
		{
			leftArrowButtonLocation.gameObject.SetActive(false);
		}
		else if( selectedLocation == (locationInfo.Length - 1))
		{
			rightArrowButtonLocation.gameObject.SetActive(false);
		}
		else
		{
			leftArrowButtonLocation.gameObject.SetActive(true);
			rightArrowButtonLocation.gameObject.SetActive(true);
		}
		
		// visually indicate which button is highlighted 
		// and animate the scenes
		int count = 0;
		foreach( LocationInfo l in locationInfo )
		{
			if( selectedLocation == count )
			{
				l.buttonImage.color = new Color(1f,1f,1f,1f);
			}
			else
			{
				l.buttonImage.color = new Color(1f,1f,1f,0.333f);
			}
			count = count + 1;
		}
		
		// update the background panel
		locationBackgroundImageRect.localEulerAngles = new Vector3(
			40f + Mathf.PingPong(Time.time * 0.5f, 10f), 
			Mathf.PingPong(Time.time * 0.5f, 5f),
			locationBackgroundImageRect.localEulerAngles.z
		);

		
		// trigger the visual rect transform effects based on the buttons
		// they are now always reliable because they're in a csharp code block
		canvasMenuAlpha = selectButtonLocation.color.a;
		
		// this is what makes them do their thing
		upperUIPanelLocation.anchoredPosition = 
			new Vector2( upperUIPanelLocation.anchoredPosition.x, 250f * (1f-canvasMenuAlpha) );

	}
	
	
	
	/// <summary>
	/// No loading guard here: the index, the saved keys and the scroll all update at once.
	/// </summary>
	public void SelectNextLocation()
	{
		if( selectedLocation < (locationInfo.Length-1) )
		{
			PlayAudioScrollSFX();
			selectedLocation = selectedLocation + 1;
			SelectLocationByID( selectedLocation );
			
			StopCoroutine("ScrollToSelectedLocation");
			StartCoroutine("ScrollToSelectedLocation");
		}
	}

	
	/// <summary>
	/// Stops at index 0, and plays the scroll sound before changing the selection.
	/// </summary>
	public void SelectPreviousLocation()
	{
		if( selectedLocation > 0 )
		{
			PlayAudioScrollSFX();
			selectedLocation = selectedLocation - 1;
			SelectLocationByID( selectedLocation );
			
			StopCoroutine("ScrollToSelectedLocation");
			StartCoroutine("ScrollToSelectedLocation");
		}
	}

	
	/// <summary>
	/// The index is used unchecked, so it must lie within locationInfo. Besides updating the label
	/// and background, it saves the index, level code and start location, so a location counts as
	/// chosen as soon as it is browsed, with no separate confirm step.
	/// </summary>
	public void SelectLocationByID( int newLocationID )
	{
		// this is called at the start of the game
		// so if LOCATION_TO_LOAD_FOR_MENU is there, we'll set the index
		// then run this function to make sure it sticks permanently
		selectedLocation = newLocationID;
		
		// SETUP THE START LOCATION AS SAVED 
		// - THIS MUST BE SAVED ALREADY IF WE'RE LOADING A LEVEL LATER
		statsLocation.text = "<b><size=24>" + locationInfo[selectedLocation].locationMenuLabel + "</size></b>" +
			"\n\n" + locationInfo[selectedLocation].locationInfoLabel;
		// The selected button's sprite is reused as the large background image.
		backgroundImageLocation.sprite = locationInfo[selectedLocation].buttonImage.sprite;
				
		// SAVE LOCATION
		PlayerPrefs.SetInt("LOCATION_TO_LOAD_FOR_MENU", selectedLocation);
		PlayerPrefs.SetString("LEVEL_TO_LOAD", locationInfo[selectedLocation].loadLevelCode);
		PlayerPrefs.SetString("LEVEL_START_LOCATION", locationInfo[selectedLocation].locationCode);
	}
	
	
	/// <summary>
	/// Uses the same clamped −130 step and 520 units per second as ScrollToSelectedAircraft, with
	/// locationInfo.Length − 4 as the upper clamp.
	/// </summary>
	IEnumerator ScrollToSelectedLocation()
	{
		// IF ITS ASSIGNED
		if( locationSelectContent != null )
		{
			// THIS IS THE TARGET WE WANT TO BECOME
			Vector2 newTargetPosition = 
				new Vector2( -130 * Mathf.Clamp(selectedLocation, 0, (locationInfo.Length-4)), locationSelectContent.anchoredPosition.y );
			
			if( locationSelectContent != null )
			{
				// WE WILL UPDATE OUR POSITION UNTIL IT == MY TARGET
				while( locationSelectContent.anchoredPosition != newTargetPosition )
				{
					// MOVE TOWARDS THIS POSITION WITH THIS SPEED
					locationSelectContent.anchoredPosition = 
						Vector2.MoveTowards(
							locationSelectContent.anchoredPosition, 
							newTargetPosition, 
							520 * Time.deltaTime);
					
					yield return 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilt every frame from PlayerPrefs, so a change made by any setter below shows on the next
	/// frame.
	/// </summary>
	void DoConditionsMenu()
	{
		// UPDATE LABELS
		statsCondition.text = "<b><size=24>Conditions</size></b>" +
			"\n\nSetup the starting conditions for the time of day, weather, and volumetic clouds." +
			"\n\nYour selected conditions are:" +
			"\n\n\nTime Of Day:\n" +
			"<b><size=20>" + GetConditionsTimeOfDay() + "</size></b>" + 
			"\n\nWeather:\n" +
			"<b><size=20>" + GetConditionsWeather() + "</size></b>" +
			"\n\nVolumetric Clouds:\n" +
			"<b><size=20>" + GetConditionsClouds() + "</size></b>";
	}
	
	
	/// <summary>
	/// Stores the value unchanged; only values matching a listed Conditions.TimeOfDay member get a
	/// label in GetConditionsTimeOfDay.
	/// </summary>
	public void SetConditionsTimeOfDay(int value)
	{
		PlayerPrefs.SetInt("CONDITIONS_TIME", value);
        PlayAudioSFX();
    }
	
	/// <summary>
	/// Stores the value unchanged; GetConditionsWeather labels only the five listed
	/// Conditions.Weather members.
	/// </summary>
	public void SetConditionsWeather(int value)
	{
		PlayerPrefs.SetInt("CONDITIONS_WEATHER", value);
        PlayAudioSFX();
    }
	
	/// <summary>
	/// Only 0, 50, 100 and 200 have labels in GetConditionsClouds; any other value is stored but
	/// shown blank.
	/// </summary>
	public void SetConditionsClouds(int value)
	{
		PlayerPrefs.SetInt("CONDITIONS_CLOUDS", value);
        PlayAudioSFX();
    }
	
	/// <summary>
	/// Returns an empty string when the key is missing or when the value matches no listed member.
	/// </summary>
	string GetConditionsTimeOfDay()
	{
		if( PlayerPrefs.HasKey("CONDITIONS_TIME") )
		{
			int value = PlayerPrefs.GetInt("CONDITIONS_TIME");
			
			if( value == (int)Conditions.TimeOfDay.Dawn ) 
			{ 
				return "Dawn";
			}
            else if(value == (int)Conditions.TimeOfDay.Morning)
            {
                return "Morning";
            }
			else if( value == (int)Conditions.TimeOfDay.Day )
			{ 
				return "Day";
			}
			else if( value == (int)Conditions.TimeOfDay.Dusk )
			{ 
				return "Dusk";
			}
			else if( value == (int)Conditions.TimeOfDay.Night )
			{ 
				return "Night";
			}
		}
		
		return string.Empty;
	}
	
	
	/// <summary>
	/// Maps the stored value to the name of the matching Conditions.Weather member, or to an empty
	/// string otherwise.
	/// </summary>
	string GetConditionsWeather()
	{
		if( PlayerPrefs.HasKey("CONDITIONS_WEATHER") )
		{
			int value = PlayerPrefs.GetInt("CONDITIONS_WEATHER");

            if (value == (int)Conditions.Weather.Clear)
            {
                return "Clear";
            }
			else if( value == (int)Conditions.Weather.Normal ) 
			{ 
				return "Normal";
			}
			else if( value == (int)Conditions.Weather.Fog ) 
			{ 
				return "Fog";
			}
			else if( value == (int)Conditions.Weather.Rain ) 
			{
				return "Rain";
			}
			else if( value == (int)Conditions.Weather.Storm )
			{
				return "Storm";
			}
		}
		
		return string.Empty;
	}
	
	
	/// <summary>
	/// Exact matches only. For example, 50 shows Light and 100 shows Medium, while 75 shows
	/// nothing.
	/// </summary>
	string GetConditionsClouds()
	{
		if( PlayerPrefs.HasKey("CONDITIONS_CLOUDS") )
		{
			int value = PlayerPrefs.GetInt("CONDITIONS_CLOUDS");
			
			if( value == 0 )
			{
				return "None";
			}
			else if( value == 50 ) 
			{ 
				return "Light";
			}
			else if( value == 100 ) 
			{ 
				return "Medium";
			}
			else if( value == 200 )
			{ 
				return "Heavy";
			}
		}
		
		return string.Empty;
	}
	
	
	/// <summary>
	/// Rebuilt every frame. The toggle buttons follow the live QualitySettings level: at 0 only fog
	/// can be changed, at 1 shadows and fog, and at 2 or above everything.
	/// </summary>
	void DoSettingsMenu()
	{
		// UPDATE LABELS
		statsSettings.text = "<b><size=24>Settings</size></b>" +
			"\n\nSetup the quality settings of the game. Note that changing these options may affect performance." +
			"\n\nYour selected settings are:" +
			"\n<size=10></size>" +
			"\n\nTexture Quality:\n" +
			"<b><size=20>" + GetGraphicsQuality() + "</size></b>" + 
			"\n\nAntialiasing:\n" +
			"<b><size=20>" + GetGraphicsAntialiasing() + "</size></b>" +
			"\n\nDynamic Shadows:\n" +
			"<b><size=20>" + GetGraphicsDynamicShadows() + "</size></b>" +
			"\n\nFog Effects:\n" +
			"<b><size=20>" + GetGraphicsFog() + "</size></b>" +
			"\n\nBloom Screen Effects:\n" +
			"<b><size=20>" + GetGraphicsBloom() + "</size></b>" +
			"\n\nSun / Moon Screen Effects:\n" +
			"<b><size=20>" + GetGraphicsShafts() + "</size></b>";
		
		
		// DISALLOW RESTRICTED UI OPTIONS
		if( QualitySettings.GetQualityLevel() == 0 )
		{
			settingsAntialiasingOff.interactable = false;
			settingsAntialiasingOn.interactable = false;
			settingsDynamicShadowsOff.interactable = false;
			settingsDynamicShadowsOn.interactable = false;
            settingsFogEffectsOff.interactable = true;
            settingsFogEffectsOn.interactable = true;
            settingsBloomEffectsOff.interactable = false;
			settingsBloomEffectsOn.interactable = false;
			settingsSunShaftsOff.interactable = false;
			settingsSunShaftsOn.interactable = false;
		}
		else if( QualitySettings.GetQualityLevel() == 1 )
		{
			settingsAntialiasingOff.interactable = false;
			settingsAntialiasingOn.interactable = false;
			settingsDynamicShadowsOff.interactable = true;
			settingsDynamicShadowsOn.interactable = true;
			settingsFogEffectsOff.interactable = true;
			settingsFogEffectsOn.interactable = true;
			settingsBloomEffectsOff.interactable = false;
			settingsBloomEffectsOn.interactable = false;
			settingsSunShaftsOff.interactable = false;
			settingsSunShaftsOn.interactable = false;
		}
		else if( QualitySettings.GetQualityLevel() >= 2 )
		{
			settingsAntialiasingOff.interactable = true;
			settingsAntialiasingOn.interactable = true;
			settingsDynamicShadowsOff.interactable = true;
			settingsDynamicShadowsOn.interactable = true;
			settingsFogEffectsOff.interactable = true;
			settingsFogEffectsOn.interactable = true;
			settingsBloomEffectsOff.interactable = true;
			settingsBloomEffectsOn.interactable = true;
			settingsSunShaftsOff.interactable = true;
			settingsSunShaftsOn.interactable = true;
		}
	}
	
	
	/// <summary>
	/// Values above maxQuality are ignored without feedback. Otherwise the level is saved and
	/// applied with expensive changes allowed. Antialiasing and shadows are then reset to match
	/// that tier without sound: both off at 0, off and on at 1, both on from 2. Fog, bloom and sun
	/// shafts are left alone.
	/// </summary>
	public void SetGraphicsQuality( int QLevel )
	{
		if (QLevel <= maxQuality)
        {
            PlayAudioSFX();
            // Saved under UnityGraphicsQuality, which GetGraphicsQuality reads back for the label.
            PlayerPrefs.SetInt("UnityGraphicsQuality", QLevel);
            PlayerPrefs.Save();
            QualitySettings.SetQualityLevel(QLevel, true);

            if (QualitySettings.GetQualityLevel() == 0)
            {
                SetGraphicsAntialiasing(false, false);
                SetGraphicsDynamicShadows(false, false);
            }
            else if (QualitySettings.GetQualityLevel() == 1)
            {
                SetGraphicsAntialiasing(false, false);
                SetGraphicsDynamicShadows(true, false);
            }
            else if (QualitySettings.GetQualityLevel() >= 2)
            {
                SetGraphicsAntialiasing(true, false);
                SetGraphicsDynamicShadows(true, false);
            }
        }
	}
	
	
	/// <summary>
	/// The single-argument versions play the select sound, while SetGraphicsQuality uses the
	/// two-argument form to stay silent.
	/// </summary>
	public void SetGraphicsAntialiasing( bool value )
	{
		SetGraphicsAntialiasing(value, true);
	}

	public void SetGraphicsAntialiasing ( bool value, bool playAudio )
	{
		if( playAudio )
		{
			PlayAudioSFX();
		}

        SetBool("USER_GRAPHICS_OPTIONS_ANTIALIASING", value);
        // Each setter flushes PlayerPrefs to disk immediately.
        PlayerPrefs.Save();
	}

	public void SetGraphicsDynamicShadows( bool value )
	{
		SetGraphicsDynamicShadows(value, true);
	}

	public void SetGraphicsDynamicShadows ( bool value, bool playAudio )
	{
		if( playAudio )
		{
			PlayAudioSFX();
		}

        SetBool("USER_GRAPHICS_OPTIONS_DYNAMICSHADOWS", value);
        PlayerPrefs.Save();
	}

	public void SetGraphicsFog( bool value )
	{
		SetGraphicsFog(value, true);
	}

	public void SetGraphicsFog ( bool value, bool playAudio )
	{
		if( playAudio )
		{
			PlayAudioSFX();
		}

        SetBool("USER_GRAPHICS_OPTIONS_FOG", value);
        PlayerPrefs.Save();
	}

	public void SetGraphicsBloom( bool value )
	{
		SetGraphicsBloom(value, true);
	}

	public void SetGraphicsBloom ( bool value, bool playAudio )
	{
		if( playAudio )
		{
			PlayAudioSFX();
		}

        SetBool("USER_GRAPHICS_OPTIONS_BLOOM", value);
        PlayerPrefs.Save();
	}

	public void SetGraphicsShafts( bool value )
	{
		SetGraphicsShafts(value, true);
	}
	
	public void SetGraphicsShafts ( bool value, bool playAudio )
	{
		if( playAudio )
		{
			PlayAudioSFX();
		}

        SetBool("USER_GRAPHICS_OPTIONS_SUNSHAFTS", value);
        PlayerPrefs.Save();
	}
	
	
	/// <summary>
	/// Shows the saved quality, falling back to defaultQuality when none was saved, rather than the
	/// live QualitySettings level. Values outside 0 to 4 give an empty label.
	/// </summary>
	public string GetGraphicsQuality()
	{
		int returnLevel = PlayerPrefs.GetInt("UnityGraphicsQuality", defaultQuality);
		
		if( returnLevel == 0 )
		{
			return "Fastest";
		}
        else if (returnLevel == 1)
        {
            return "Fast";
        }
		else if( returnLevel == 2 )
		{ 
			return "Standard";
		}
		else if( returnLevel == 3 )
		{ 
			return "High";
		}
		else if( returnLevel == 4 )
		{ 
			return "Ultra";
		}
		
		return string.Empty;
	}
	
	
	/// <summary>
	/// These fallbacks match the values Start writes: antialiasing, shadows and fog on; bloom and
	/// sun shafts off.
	/// </summary>
	public string GetGraphicsAntialiasing()
	{
        return GetBool("USER_GRAPHICS_OPTIONS_ANTIALIASING", true) ? "On" : "Off";
    }
	
	public string GetGraphicsDynamicShadows()
	{
		return GetBool("USER_GRAPHICS_OPTIONS_DYNAMICSHADOWS", true) ? "On" : "Off";
    }
	
	public string GetGraphicsFog()
	{
		return GetBool("USER_GRAPHICS_OPTIONS_FOG", true) ? "On" : "Off";
    }

	public string GetGraphicsBloom()
	{
		return GetBool("USER_GRAPHICS_OPTIONS_BLOOM", false) ? "On" : "Off";
    }
	
	public string GetGraphicsShafts()
	{
		return GetBool("USER_GRAPHICS_OPTIONS_SUNSHAFTS", false) ? "On" : "Off";
    }
	
	
	/// <summary>
	/// Applies defaultQuality first, then sets each toggle according to the resulting live level.
	/// For example, defaultQuality 3 gives antialiasing, shadows and fog on. Bloom and sun shafts
	/// are turned off at every level. Each individual setter plays the select sound, and so does
	/// the final call when playAudio is true.
	/// </summary>
	public void SetDefaultGraphicsSettings( bool playAudio )
	{
		// Set Default Quality Level
		SetGraphicsQuality(defaultQuality);

		// Based On (Theoretically) That Default Quality Level
		if( QualitySettings.GetQualityLevel() == 0 )
		{
			SetGraphicsAntialiasing(false);
			SetGraphicsDynamicShadows(false);
			SetGraphicsFog(true);
		}
		else if( QualitySettings.GetQualityLevel() == 1 )
		{
			SetGraphicsAntialiasing(false);
			SetGraphicsDynamicShadows(true);
			SetGraphicsFog(true);
		}
		else
		{
			SetGraphicsAntialiasing(true);
			SetGraphicsDynamicShadows(true);
			SetGraphicsFog(true);
		}
		
		SetGraphicsBloom(false);
		SetGraphicsShafts(false);
		
		// Sound
		if( playAudio )
		{
			PlayAudioSFX();
		}
	}
	
	
	// Rating App Screen Stuff
	public void ReviewAppNow()
	{
		// DONT_SHOW_RATE_APP only needs to exist; Start never reads its value.
		PlayerPrefs.SetString("DONT_SHOW_RATE_APP", "true");
		// Opens the review page externally before the menu returns to the main screen.
		Application.OpenURL("https://itunes.apple.com/us/app/flight-unlimited-2k16/id<APP_STORE_ID>?mt=8");
		// Goes through the normal fade path, so it is ignored while a transition is running.
		ChangeState("MainMenu");
	}
	
	public void ReviewRemindMeLater()
	{
		// Resetting to 0 restarts the count, and the review screen returns once the counter
		// reaches 8 again.
		PlayerPrefs.SetInt("LAUNCHED", 0);
		ChangeState("MainMenu");
	}
	
	public void ReviewNeverRemindMe()
	{
		// Resets the counter and also sets the flag; once the flag exists, Start stops counting
		// launches.
		PlayerPrefs.SetInt("LAUNCHED", 0);
		PlayerPrefs.SetString("DONT_SHOW_RATE_APP", "true");
		ChangeState("MainMenu");
	}
	
}
