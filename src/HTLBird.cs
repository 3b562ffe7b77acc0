/*
 * Runs the game's menu layer: a single persistent UI object switches between panels, moves the
 * main camera to per-panel positions, shows question and message dialogs, loads scenes behind
 * full-screen faders, and gates levels behind a billing request or a coin unlock. Panel switches
 * go through ShowPanelNow, which notifies the old panel, deactivates every registered panel and
 * activates the new one. Scene changes go through loadScene, which shows the main menu after a
 * main-scene load and then runs an optional callback, so callers can replace the menu with another
 * panel. The two small destroyer components each remove their object at start when a GSApp flag is
 * false, and UIAdsEvader shifts its object while ads are shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Removes its whole GameObject in Start unless GSApp.ShouldFacebookTipAppear is true; the flag is
/// read only once, so a later change to it doesn't bring the object back.
/// </summary>
public class FacebookTipDestroyer : MonoBehaviour
{
    protected void Start()
    { if(!GSApp.ShouldFacebookTipAppear)
            Destroy(gameObject);
    }
}

/// <summary>
/// Same pattern as FacebookTipDestroyer, keyed on GSApp.ShouldAddMoreCoinsAppear.
/// </summary>
public class GetMoreCoinsDestroyer : MonoBehaviour
{
    protected void Start()
    {
        if (!GSApp.ShouldAddMoreCoinsAppear)
            Destroy(gameObject);
    }
}


/// <summary>
/// Singleton. The first instance survives scene loads through DontDestroyOnLoad, and any later copy
/// destroys itself in Awake, so static callers can rely on UI.instance.
/// </summary>
public class UI : MonoBehaviour {
    public static UI instance;

    /// <summary>
    /// A null value means "not yet resolved"; the CurrentLevel getter then looks the level up
    /// again.
    /// </summary>
    private static LevelInfo currentLevel;

    /// <summary>
    /// When the cache is null, the getter resolves the level from the loaded scene's name through
    /// ProductInfo. LoadMainMenu clears the cache, so the next read re-resolves from whichever
    /// scene is loaded.
    /// </summary>
    public static LevelInfo CurrentLevel 
    { get 
        {
            if (currentLevel == null)
            currentLevel = ProductInfo.Instance.GetLevel(Application.loadedLevelName);

            return currentLevel;
            
        }
        set { currentLevel = value; }
    }

	public UIQuestion quest;
	public UIMessage message;
	public UIPanel[] panels;
    public UIPanel initialPanel;
	

	/// <summary>
	/// The panel that ShowPanelNow activated last. Quest, Message, and the back links set by the
	/// Show* methods all read it, so it has to be set before they run. Start sets it by showing
	/// initialPanel.
	/// </summary>
	private UIPanel currentPanel;

	public UIMenu menu;
	public UIPackages packages;
	public UIGame game;
    public UIInapp inapp;
    public UICustomize customize;
    public UIBikeCustomize bikeCustomize;
    public UIRate rate;
    public UILevels levels;
    public UIPause pause;
    public UIDefaultControlChoice defaultControlChoice;

    /// <summary>
    /// Full-screen widgets that cover the screen while a scene loads. They are hidden in Start and
    /// shown or hidden by fadeOut and fadeIn.
    /// </summary>
    public UIWidget[] faders;

    public Transform mainCameraPos;

    public UITeaser teaser;
    public UIPackageUnlock unlockPanel;
    public UIUpgrade uprgade;

    public bool IsOnInitialScreen
    { get { return currentPanel == initialPanel;  } }


    /// <summary>
    /// Only the first instance registers itself and counts the launch. DestroyImmediate removes a
    /// duplicate before its Start can run, so the launch counters go up once per process.
    /// </summary>
    protected void Awake()
	{
		if (!instance)
		{
			useGUILayout = false;

			instance = this;

			// Make root object, which is Game, to go to the next level
			DontDestroyOnLoad(gameObject);


            GSApp.TotalLaunches++;
            GSApp.TotalLaunchesSinceUpdate++;
		}
		else
        { DestroyImmediate(gameObject); }
	}

	/// <summary>
	/// Runs as a coroutine. It resets the faders to white and hides them, hides every panel, and
	/// then shows initialPanel, which also sets currentPanel. Next it initialises billing, syncs
	/// the sound options and limits rotation to landscape. It switches to full screen only after a
	/// 0.1 s wait.
	/// </summary>
	private IEnumerator Start()
	{
		// LaunchCount is incremented here, unlike the totals in Awake. It runs only on the
		// surviving instance, because duplicates are destroyed before Start.
		GSApp.LaunchCount++;

        foreach(var fader in faders)
        {
            fader.color = Color.white;
            fader.gameObject.SetActive(false);
        }

        // Disable all pannels.
        foreach (UIPanel panel in panels)
        {
            panel.gameObject.SetActive(false);
        }
        ShowPanel(initialPanel);

        CmBillingAndroid.Instance.InitializeApp();
        CheckSoundOnStart();
        // 180 s is also the value restored when the app regains focus or resumes; pause and focus
        // loss drop it to 15 s.
        Screen.sleepTimeout = 180;        
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        yield return new WaitForSeconds(0.1f);
        Screen.fullScreen = true;
	}

	protected void OnEnable()
	{
		// Each listener must be removed in OnDisable with the same method, so a disabled UI no
		// longer reacts to ride-controller or hint messages.
		Messenger<GSRideController>.AddListener ("ControllerStarted", controllerStart);
		Messenger<string>.AddListener ("Hint", Hint);
	}
	protected void OnDisable ()
	{
		Messenger<GSRideController>.RemoveListener("ControllerStarted", controllerStart);
        Messenger<string>.RemoveListener("Hint", Hint);
	}

    /// <summary>
    /// In the main scene only, the screen follows the device when it is held in either landscape
    /// direction. Face-up, face-down or portrait readings leave the current orientation unchanged.
    /// A collection is also forced every 30th frame; at 60 fps that is twice a second.
    /// </summary>
    protected void Update()
    {
        if (Application.loadedLevelName == ProductInfo.Instance.mainScene)
        {
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }
        }

        if (Time.frameCount % 30 == 0)
            System.GC.Collect();
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// While the app is paused the screen may sleep after 15 s; on resume the 180 s value used
    /// everywhere else is restored.
    /// </summary>
    protected void OnApplicationPause(bool pause)
    {
        if (pause)
            Screen.sleepTimeout = 15;
        else
            Screen.sleepTimeout = 180;
    }

    /// <summary>
    /// Mirrors OnApplicationPause: losing focus sets 15 s and regaining it sets 180 s.
    /// </summary>
    protected void OnApplicationFocus(bool focus)
    {
        if (focus)
            Screen.sleepTimeout = 180;
        else
            Screen.sleepTimeout = 15;
    }

    #region Show panels methods
    /// <summary>
    /// Both overloads look up the UIPanel on the given object and forward it to ShowPanel(UIPanel).
    /// </summary>
    public void ShowPanel(GameObject obj)
    {  ShowPanel(obj.GetComponent<UIPanel>()); }

    public void ShowPanel(Component comp)
    { ShowPanel(comp.GetComponent<UIPanel>()); }

    /// <summary>
    /// Shows the message as an overlay without changing currentPanel. The underlying panel is only
    /// deactivated, so HideMessagePanel can bring it back by reactivating it.
    /// </summary>
    public void ShowMessagePanel(UIMessage message)
    {
        message.gameObject.SetActive(true);
        currentPanel.gameObject.SetActive(false);
    }

    public void HideMessagePanel()
    {
        currentPanel.gameObject.SetActive(true);
    }

    public void ShowPanel(UIPanel panel)
    {
        Debug.Log("!!!!!!!Show pannel " + panel.name);
        ShowPanelNow(panel);

    }

    /// <summary>
    /// The previous panel's UICameraRotator is read before currentPanel is replaced, because the
    /// camera move first runs its rotate-back coroutine. The camera moves only when the new panel
    /// has a UIFrame and the main scene is loaded. A rotator on the new panel is initialised after
    /// the move ends. Every registered panel is then deactivated, including the new one, and the
    /// new panel is reactivated; this triggers its OnDisable and OnEnable even if it was already
    /// showing.
    /// </summary>
    public void ShowPanelNow(UIPanel panel)
    {
        UICameraRotator prevRotator = null;
        if (currentPanel)
        {
            prevRotator = currentPanel.GetComponent<UICameraRotator>();
            
            // OnClose goes to the old panel before the switch, so it can clean up while it is
            // still the active screen.
            currentPanel.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
        }

        currentPanel = panel;
        UIFrame curFrame = currentPanel.GetComponent<UIFrame>();

        if (curFrame && Application.loadedLevelName == ProductInfo.Instance.mainScene)
        {
            UICameraRotator rotator = currentPanel.GetComponent<UICameraRotator>();
            
            // Four cases: with or without a previous rotator to rotate back first, and with or
            // without a new rotator to initialise when the move completes.
            if (prevRotator)
            {
                if (rotator)
                    StartCoroutine(moveCamera(curFrame.cameraPos, curFrame.duration, prevRotator.C_RotateToInitial(), rotator.Initialize));
                else
                    StartCoroutine(moveCamera(curFrame.cameraPos, curFrame.duration, prevRotator.C_RotateToInitial(), null));
            }
            else
            {
                if (rotator)
                    StartCoroutine(moveCamera(curFrame.cameraPos, curFrame.duration, null, rotator.Initialize));
                else
                    StartCoroutine(moveCamera(curFrame.cameraPos, curFrame.duration, null));
            }

        }

        foreach (UIPanel pnl in panels)
            pnl.gameObject.SetActive(false);

        if (currentPanel)
        {
            // The new panel is activated even if it is not in panels, so dialog panels such as
            // quest can be shown this way.
            panel.gameObject.SetActive(true);
            panel.enabled = true;

            panel.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
        }
        
    }

    /// <summary>
    /// Fades a panel in over 0.3 s of real time, so a paused time scale does not stall it. Alpha is
    /// interpolated by elapsed fraction, for example 0.5 after 0.15 s. Widgets tagged Hidden are
    /// never touched. A final pass sets exactly 1, because the last loop step can stop short of it.
    /// </summary>
    private IEnumerator showPanel(UIPanel panel)
    {
        Debug.Log("!!!!!!!Show pannel " + panel.name);
        float duration = 0.3f;
        
        if (!panel)
            yield break;

        panel.gameObject.SetActive(true);
        panel.enabled = true;

        panel.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
            
        float start = 0;
        float end = 1;

        float startTime = Time.realtimeSinceStartup;
        float currentTime = Time.realtimeSinceStartup;

        while (currentTime - startTime < duration)
        {
            currentTime = Time.realtimeSinceStartup;
            float alpha = Mathf.Lerp(start, end, (currentTime - startTime) / duration);
            foreach (var widget in panel.GetComponentsInChildren<UIWidget>())
            {
                if (widget.gameObject.tag != "Hidden")
                    widget.alpha = alpha;
            }
            yield return 0;
        }

        foreach (var widget in panel.widgets)
        {
            if (widget.gameObject.tag != "Hidden")
                widget.alpha = end;
        }
    }
        

    /// <summary>
    /// Reverse of showPanel. It first broadcasts StopAllCoroutines into the panel hierarchy and
    /// disables the panel. It then fades alpha from 1 to 0 over 0.3 s of real time, forces 0 and
    /// deactivates the object.
    /// </summary>
    private IEnumerator hidePanel(UIPanel panel)
    {
        float duration = 0.3f;
        if (!panel)
            yield break;

        
        float start = 1;
        float end = 0;

        panel.gameObject.BroadcastMessage("StopAllCoroutines", SendMessageOptions.DontRequireReceiver);

        panel.enabled = false;
        float startTime = Time.realtimeSinceStartup;
        float currentTime = Time.realtimeSinceStartup;

        while (currentTime - startTime < duration)
        {
            currentTime = Time.realtimeSinceStartup;
            float alpha = Mathf.Lerp(start, end, (currentTime - startTime) / duration);
            foreach (var widget in panel.GetComponentsInChildren<UIWidget>())
            {
                if (widget.gameObject.tag != "Hidden")
                    widget.alpha = alpha;
            }
            yield return 0;
        }

        foreach (var widget in panel.widgets)
        {
            if (widget.gameObject.tag != "Hidden")
                widget.alpha = end;
        }
        panel.gameObject.SetActive(false);
    }
        


    /// <summary>
    /// When a previous transition is given, it runs to completion as a nested coroutine first. The
    /// camera then lerps from its current pose to target over duration in game time, for example
    /// halfway after 0.25 s of a 0.5 s move. Camera.main is re-read every frame, and the final snap
    /// guarantees the exact target pose; a zero duration skips the loop and snaps at once. The
    /// callback runs only after the snap.
    /// </summary>
    private IEnumerator moveCamera(Transform target, float duration, IEnumerator prevTransition = null, Action callback = null)
    {
        if (prevTransition != null)
            yield return StartCoroutine(prevTransition);

        // Position
        float time = 0;
        Transform cameraTrans = Camera.main.transform;
        Vector3 startPosition = cameraTrans.position;
        Quaternion startRotation = cameraTrans.rotation;

        while (time < duration)
        {
            cameraTrans = Camera.main.transform;

            cameraTrans.position = Vector3.Lerp(startPosition, target.position, time / duration);
            cameraTrans.rotation = Quaternion.Lerp(startRotation, target.rotation, time / duration);

            time += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }
        cameraTrans = Camera.main.transform;

        cameraTrans.position = target.position;
        cameraTrans.rotation = target.rotation;

        if (callback != null)
        {
            callback();
        }
    }
    #endregion
    #region Forms
    /// <summary>
    /// Adapts a yes-only handler: the handler runs only when the answer is true and the handler is
    /// not null.
    /// </summary>
    public void Quest(string title, string text, Action handler, bool dontCloseOnAgree = false)
	{
        Quest(title, text, (res) => { if (res && handler != null) handler(); }, dontCloseOnAgree);
	}

	/// <summary>
	/// The dialog records the current panel as prev before it is shown, because showing it as a
	/// normal panel replaces currentPanel with the dialog.
	/// </summary>
	public void Quest(string title, string text, Action<bool> handler, bool dontCloseOnAgree = false)
	{
		quest.text.text = text;
		quest.title.text = title;
		quest.prev = currentPanel;
		quest.handler = handler;
        quest.dontCloseOnAgree = dontCloseOnAgree;

		ShowPanel(quest.GetComponent<UIPanel>());
	}

	/// <summary>
	/// Unlike Quest, the message is shown as an overlay, so currentPanel stays the panel
	/// underneath.
	/// </summary>
	public void Message(string title, string text, Action handler)
	{
		message.text.text = text;
		message.title.text = title;
		message.prev = currentPanel;
		message.handler = handler;

		ShowMessagePanel(message);
	}
	#endregion

	public void Hint(string message)
	{
	}

	/// <summary>
	/// A started ride controller switches straight to the game panel, with no logging step.
	/// </summary>
	private void controllerStart(GSRideController controller)
	{        
        ShowPanelNow(game.GetComponent<UIPanel>());
	}

	/// <summary>
	/// Clearing currentLevel first makes CurrentLevel re-resolve from the menu scene after loading.
	/// </summary>
	public void LoadMainMenu()
	{
        currentLevel = null;
		StartCoroutine(loadScene(ProductInfo.Instance.mainScene));        
	}

	/// <summary>
	/// A null level falls back to the main menu. Otherwise all coroutines on this UI are stopped,
	/// such as camera moves or an earlier load, so they can't act on the new scene. The collection
	/// at the end runs right after the load starts.
	/// </summary>
	public void LoadLevel(LevelInfo info)
	{
        if (info == null)
        {
            LoadMainMenu();
        }
        else
        {
            currentLevel = info;
            StopAllCoroutines();
            StartCoroutine(loadScene(currentLevel.scene));
        }

        GC.Collect();
	}

    /// <summary>
    /// Both loops run in the same frame, so only the target colour is ever visible. With hideAfter
    /// the faders end up hidden.
    /// </summary>
    private void setFaderColor(Color start, Color target, bool hideAfter)
    {
        foreach (var fader in faders)
        {
            fader.color = start;
            fader.gameObject.SetActive(true);
        }

        foreach (var fader in faders)
        {
            fader.color = target;
            if (hideAfter)
               fader.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the current panel and covers the screen, then waits two ends of frame before the
    /// asynchronous load. After loading it removes the cover. In the main scene it also resets the
    /// camera to mainCameraPos and shows the menu. The callback runs last, so it can replace the
    /// menu panel and read currentPanel as the menu.
    /// </summary>
    private IEnumerator loadScene(string sceneName, Action callback = null)
	{
		currentPanel.gameObject.SetActive(false);

        fadeOut(callback);

        // Ждём выполнения всех StartУ и Update.
        yield return new WaitForEndOfFrame();
        // Ждём выполнения всех LateUpdate.
        yield return new WaitForEndOfFrame();

        // Загружаем снова.
        AsyncOperation loading = Application.LoadLevelAsync(sceneName);
        // Ждём выполнения загрузки.
        yield return loading;

        fadeIn(callback);

        if (sceneName == ProductInfo.Instance.mainScene)
        {
            Transform cam = Camera.main.transform;
            cam.position = mainCameraPos.position;
            cam.rotation = mainCameraPos.rotation;

            ShowPanel(menu.GetComponent<UIPanel>());
        }

        if (callback != null)
            callback();
    }

    /// <summary>
    /// Covers the screen by showing every fader in white.
    /// </summary>
    private void fadeOut(Action callback)
    {
        foreach (var widget in faders)
        {
            widget.color = Color.white;
            widget.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Removes the cover by hiding every fader.
    /// </summary>
    private void fadeIn(Action callback)
    {
        foreach (var widget in faders)
        {
            widget.color = Color.white;
            widget.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// GSRideController.restart is set before reloading. If no level is cached, LoadLevel falls
    /// back to the main menu.
    /// </summary>
    public void ReloadLevel()
    {
        GSRideController.restart = true;
        LoadLevel(currentLevel);
    }

    /// <summary>
    /// Moves to the level after current in its package, or shows the packages when current is the
    /// last one. For example, index 4 in a 5-level package gives 5, which is not below 5, so
    /// ShowPackages runs. A null level does nothing.
    /// </summary>
    public void CheckNextLevel(LevelInfo current)
    {
        if (current != null)
        {
            PackageInfo pack = current.package;
            int curIdx = current.index;

            if (pack.levels.Length > curIdx + 1)
                CheckLevel(pack.levels[curIdx + 1]);
            else
                ShowPackages();
        }
    }

    /// <summary>
    /// Default action after a successful check: load that level.
    /// </summary>
    public void CheckLevel(LevelInfo info)
    {
        CheckLevel(info, delegate() { LoadLevel(info); });
    }

    /// <summary>
    /// Opens the unlock panel only for a package that isn't bought, with a back link to the current
    /// panel.
    /// </summary>
    public void UnlockPackage(PackageInfo pack)
    {
        if (!pack.IsBought)
        {
            unlockPanel.package = pack;
            unlockPanel.back = currentPanel.gameObject;

            ShowPanel(unlockPanel);
        }
    }

    /// <summary>
    /// A level that isn't bought only starts a billing request, and handler is not called here. A
    /// bought, playable level runs handler at once. A bought level that can't be played and isn't
    /// passed is unlocked either by its unlock condition or by paying coins. A passed level that
    /// can't be played gets no action.
    /// </summary>
    public void CheckLevel(LevelInfo level, Action handler)
    {
        if (!level.IsBought)
            CmBillingAndroid.Instance.DoBilling(true, false, "001", "CMBillingLevels", "OnBillingResult");
        else if (level.CanPlay)
        {
            if (handler != null)
                handler();
        }
        else if (!level.IsPassed)
        {
            var price = level.GetUnlockPrice();
            // A met unlock condition opens the level; otherwise it is offered for its price.
            if (level.UnlockCondition.IsInitialized && level.UnlockCondition.IsUnlocked)
            {
                LevelInfo.Unlock(level);
                if (handler != null)
                    handler();
                return;
            }
            // Declining does nothing. Accepting without enough coins opens a second question that
            // leads to GetMoreCoins. Accepting with enough coins spends the price, unlocks the
            // level and runs handler.
            Quest(Localizator.Get(LocalizatorStrings.Unlock),
                string.Format(Localizator.Get(LocalizatorStrings.UnlockPayRequest), level.Title, price),
                delegate(bool answer)
                {
                    if (!answer)
                        return;
                    if (!GSApp.HaveEnoughMoney(price))
                    {
                        Quest(Localizator.Get(LocalizatorStrings.GetMoreCoins),
                            string.Format(Localizator.Get(LocalizatorStrings.UnlockMoreCoinsRequest), price),
                            delegate(bool res2) { if (res2) GetMoreCoins(); }, false);
                    }
                    else
                    {
                        GSApp.Buy(price);
                        LevelInfo.Unlock(level);
                        if (handler != null)
                            handler();
                    }
                }, false);
        }
    }

    /// <summary>
    /// The in-app panel's back link is taken before the switch, while currentPanel is still the
    /// panel the player came from.
    /// </summary>
    public void GetMoreCoins()
    {
        inapp.back = currentPanel.gameObject;

        instance.ShowPanel(inapp);
    }

    /// <summary>
    /// Outside the main scene, it loads the menu and then shows packages directly. Inside the main
    /// scene, the default control choice panel is shown instead until GSApp records that a choice
    /// was made.
    /// </summary>
    public void ShowPackages()
    {
        if (Application.loadedLevelName != ProductInfo.Instance.mainScene)
        {
            StartCoroutine(loadScene(ProductInfo.Instance.mainScene, () => instance.ShowPanel(packages)));
        }
        else
        {
            if (GSApp.HasDefaultControlChoised)
                 instance.ShowPanel(packages);
            else
                instance.ShowPanel(defaultControlChoice);
        }
    }

    /// <summary>
    /// After a scene load the callback runs while currentPanel is the menu, so back returns to the
    /// menu and goToInitial is not consulted. In the main scene, goToInitial chooses between the
    /// initial panel and the current panel.
    /// </summary>
    public void ShowCustomization(bool goToInitial = false)
    {
        if (Application.loadedLevelName != ProductInfo.Instance.mainScene)
        {
            StartCoroutine(loadScene(ProductInfo.Instance.mainScene, delegate()
            {
                customize.back = currentPanel.gameObject;
                instance.ShowPanel(customize);
            }));
        }
        else
        {
            customize.back = goToInitial ? initialPanel.gameObject : currentPanel.gameObject;
            instance.ShowPanel(customize);
        }
    }

    /// <summary>
    /// Same flow as ShowCustomization, for the bike customisation panel.
    /// </summary>
    public void ShowBikeCustomization(bool goToInitial = false)
    {
        if (Application.loadedLevelName != ProductInfo.Instance.mainScene)
        {
            StartCoroutine(loadScene(ProductInfo.Instance.mainScene, delegate()
            {
                bikeCustomize.back = currentPanel.gameObject;
                instance.ShowPanel(bikeCustomize);
            }));
        }
        else
        {
            bikeCustomize.back = goToInitial ? initialPanel.gameObject : currentPanel.gameObject;

            instance.ShowPanel(bikeCustomize);
        }
    }

    /// <summary>
    /// Returns to the level list, loading the main scene first if another scene is loaded.
    /// </summary>
    public void BackFromLevelScores()
    {
        if (Application.loadedLevelName != ProductInfo.Instance.mainScene)
        {
            StartCoroutine(loadScene(ProductInfo.Instance.mainScene, delegate()
            {
                instance.ShowPanel(levels);
            }));
        }
        else
        {
            instance.ShowPanel(levels);
        }
    }

    /// <summary>
    /// Same flow as ShowCustomization without the goToInitial choice. The back link is always the
    /// panel current at the moment of the switch.
    /// </summary>
    public void ShowUpgrade()
    {
        if (Application.loadedLevelName != ProductInfo.Instance.mainScene)
        {
            StartCoroutine(loadScene(ProductInfo.Instance.mainScene, delegate()
            {
                uprgade.back = currentPanel.gameObject;
                instance.ShowPanel(uprgade);
            }));
        }
        else
        {
            uprgade.back = currentPanel.gameObject;
            instance.ShowPanel(uprgade);
        }
    }

    /// <summary>
    /// The flag is set before the store page opens, which also stops the advice2 rate prompt.
    /// </summary>
    public void RateNow()
    {
        GSApp.HasEverRated = true;
        string url = ProductInfo.Instance.GetFullVersionUrl();
        Application.OpenURL(url);
    }

    /// <summary>
    /// Sets the flag before opening the channel page.
    /// </summary>
    public void SubscribeYoutube()
    {
        GSApp.HasEverSubscribedYoutube = true;
        Application.OpenURL("http://www.youtube.com/ExampleStudio");
    }

    /// <summary>
    /// Shows the no-internet text as an overlay message with an empty title; callback runs when the
    /// message is dismissed.
    /// </summary>
    public void ShowInternetWarning(Action callback)
    {
        Message(string.Empty, Localizator.Get(LocalizatorStrings.NoInternet), callback);
    }

    /// <summary>
    /// Effects and music are always set together, both on or both off, following the billing
    /// plugin's music setting at start.
    /// </summary>
    public void CheckSoundOnStart()
    {
        UserPrefs.Options musicOption = UserPrefs.Options.Music;
        UserPrefs.Options soundOption = UserPrefs.Options.Effects;
        
        if (CmBillingAndroid.Instance.IsMusicEnabled())
        {
            UserPrefs.Set(soundOption, true);
            UserPrefs.Set(musicOption, true);
        }

        else
        {
            UserPrefs.Set(soundOption, false);
            UserPrefs.Set(musicOption, false);
        }
    }
}


/// <summary>
/// While enabled and ads are shown, the object is moved by -Delta, by default 55 units down.
/// OnDisable restores the position captured in Awake, so repeated enables don't accumulate offsets.
/// </summary>
public class UIAdsEvader : MonoBehaviour
{
    public Vector3 Delta = new Vector3(0, 55, 0);

    private Vector3 defaultPosition;
    private Transform _transform;

    void Awake()
    {
        _transform = transform;

        defaultPosition = _transform.localPosition;
    }

    void OnEnable() 
    {
        if (ProductInfo.Instance.IsShowAd)
            _transform.localPosition -= Delta;
    }

    void OnDisable()
    {
        _transform.localPosition = defaultPosition;
    }
}
