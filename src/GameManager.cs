/*
 * Runs the flow of a level. Awake resets the per-level counters, fills the intro texts and the
 * enemy damage value for the selected level or tutorial scene, and starts the typed intro; Start
 * stores the instance and resets health, area and outcome flags. Continue handlers then hide the
 * intro panels and turn on the HUD and helicopter rotation control, with levels 2 to 4 and the
 * tutorials routed through extra popups. CheckTargets compares the kills in the current area with
 * allTargetsList, restarts the helicopter route, and after the last area saves progress and
 * schedules the camera move, the victory animation and the completion scene. GameOver instead
 * schedules the failure scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake. Because it is static, before this Start runs it still holds
    /// whatever was assigned last, possibly from an earlier scene.
    /// </summary>
    public static GameManager _instance;
    /// <summary>
    /// Kills counted toward the current area's target; CheckTargets sets it back to 0 once the
    /// target is met.
    /// </summary>
    public static int EnemyCount;
    /// <summary>
    /// enemiesKilled, headShot and levelReward are cleared by ResetValues at every Awake, so each
    /// level starts counting from zero.
    /// </summary>
    public static int enemiesKilled;
    public static int headShot;
    public static int levelReward;

    [HideInInspector]
    public int currentLevel;
    [HideInInspector]
    public float playerHealth; //Player health to be used through out the levels
    /// <summary>
    /// Entry currentArea - 1 is the number of kills required in that area, and the array length is
    /// the number of areas. CheckTargets needs currentArea to be at least 1, because 0 would index
    /// -1 and throw.
    /// </summary>
    public int[] allTargetsList;
    public int currentArea;
    public GameObject mainHelicopter;
    public GameObject fanTop;
    public GameObject fanBehind;
    public GameObject interior;
    public GameObject mainPlayer;
    public GameObject fadeBg;
    public GameObject victoryAnimation;
    public GameObject _hud;
    public GameObject allPlayerGuns;
    /// <summary>
    /// CheckTargets does nothing until this is true; Start clears it at the beginning of each
    /// level.
    /// </summary>
    public static bool sendAlert;
    /// <summary>
    /// isLevelComplete and isLevelFailed are both checked by GameOver, so a failure cannot follow a
    /// completion or be triggered twice.
    /// </summary>
    public static bool isLevelComplete;
    public static bool isLevelFailed;
    public bool firstZoomCheck;
    public bool firstShotCheck;
    public bool launcherHelp;

    public GameObject levelIntroObjects;
    public GameObject levelIntroObjects2;
    public GameObject level4Popup;
    public Image levelIntroImage;
    public Text levelNameText;
    public Text levelIntroText;

    public Image levelIntroImage2;
    public Text levelIntroText2;
    public GameObject ContinueGameBtn;
    public GameObject ContinueTutorialBtn;

    public GameObject level3HelpObjects;
    public GameObject numberOfBulletsObj;
    public GameObject healthObj;
    public Image reloadImage;

    public static float currentGunDecrementPower;
    public static float currentGunDecrementFactor;

    public static float currentEnemyHealth;

    /// <summary>
    /// Set per level by SwitchLevel. For a level number outside 1 to 20 it keeps whatever value it
    /// held before, since it is static.
    /// </summary>
    public static float PlayerHurtValueForEnemies;
    int winRandomAnim;

    /// <summary>
    /// Order matters here: SwitchLevel fills the texts first and SwitchTutorialLevel then
    /// overwrites them in tutorial scenes; the intro image and text are then hidden almost at once
    /// before ShowIntroText fades them back.
    /// </summary>
    private void Awake()
    {
        if (gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.INGAME_page, 2);
        }

        // ResetValues must come first so counters left over from the previous level are gone
        // before any gameplay can add to them.
        ResetValues();
        currentLevel = LevelSelection.selectedLevel;
        SwitchLevel();
        SwitchTutorialLevel();
        levelIntroImage.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
        levelIntroText.GetComponent<Text>().CrossFadeAlpha(0.0f, 0.01f, false);
        ContinueGameBtn.SetActive(false);
        ShowIntroText();
        // In tutorial scenes swipe rotation is switched off immediately and again 0.1 s later.
        // Invoke looks methods up by string, so renaming DisableControlSwipe would silently stop
        // the delayed call.
        if (Application.loadedLevelName == "TutorialHelp1" || Application.loadedLevelName == "TutorialHelp2")
        {
            DisableControlSwipe();
            Invoke("DisableControlSwipe", 0.1f);
        }
    }

    public GameObject tutorialLevelCompletePopup1;
    public GameObject tutorialLevelCompletePopup2;

    /// <summary>
    /// The level name types out first. The detail text starts 2.5 s later, or at once when the name
    /// is empty, as the TutorialHelp2 scene sets it.
    /// </summary>
    void ShowIntroText()
    {
        FadeInImages();
        // FadeInImages fades in both the image and the detail text, so the text is faded straight
        // back out and only appears when ShowDetailText runs.
        levelIntroText.GetComponent<Text>().CrossFadeAlpha(0.0f, 0.01f, false);
        levelNameText.GetComponent<TextTyper>().enabled = true;
        if (levelNameText.text == string.Empty)
        {
            ShowDetailText();
        }
        else
        {
            Invoke("ShowDetailText", 2.5f);
        }
    }
    /// <summary>
    /// Continue is delayed by the time the detail text takes to type. For example, 60 characters at
    /// a letterPause of 0.05 s gives 3 s.
    /// </summary>
    void ShowDetailText()
    {
        // The Continue button shows once the detail text has had time to type out.
        Invoke("EnableContinueButton", levelIntroText.text.Length * levelIntroText.GetComponent<TextTyper>().letterPause);
        levelIntroText.GetComponent<TextTyper>().enabled = true;
        levelIntroText.GetComponent<Text>().CrossFadeAlpha(1.0f, 1.0f, false);
    }
    void EnableContinueButton()
    {
        ContinueGameBtn.SetActive(true);
    }
    /// <summary>
    /// Disables the HUD shoot, zoom and gun-change components outright and lets BulletPointRayCast
    /// check the controls. Unlike the other continue handlers, it leaves the helicopter rotation
    /// control as it is.
    /// </summary>
    public void ContinueGameAfterTutoril()
    {
        levelIntroObjects2.SetActive(false);
        _hud.SetActive(true);
        _hud.GetComponent<HUD>().shootButton.enabled = false;
        _hud.GetComponent<HUD>().zoomBtn.enabled = false;
        _hud.GetComponent<HUD>().gunChangeButton.enabled = false;
        mainPlayer.GetComponentInChildren<BulletPointRayCast>().CheckControls();
        _hud.GetComponent<HUD>().bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);

    }
    public void ContinueLauncherTutorial()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so players who have never set
        // onTimeLauncer see the level 3 help. Shoot and zoom stop receiving raycasts while that
        // help is shown.
        if (PlayerPrefs.GetInt("onTimeLauncer") == 0)
        {
            levelIntroObjects2.SetActive(false);
            _hud.SetActive(true);
            EnableControl();
            _hud.GetComponent<HUD>().bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
            _hud.GetComponent<HUD>().shootButton.raycastTarget = false;
            _hud.GetComponent<HUD>().zoomBtn.raycastTarget = false;
            level3HelpObjects.SetActive(true);
        }
        else
        {
            levelIntroObjects2.SetActive(false);
            _hud.SetActive(true);
            EnableControl();
            _hud.GetComponent<HUD>().bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
        }
    }
    public void ContinueGameAfterIntroducing()
    {
        levelIntroObjects2.SetActive(false);
        _hud.SetActive(true);
        EnableControl();
        _hud.GetComponent<HUD>().bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);


    }
    public void ConrinueLevel4()
    {
        level4Popup.SetActive(false);
        _hud.SetActive(true);
        EnableControl();
        _hud.GetComponent<HUD>().bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
    }
    /// <summary>
    /// The branches are tested in order and the first match wins. TutorialHelp1 or level 2 shows
    /// the second intro; TutorialHelp2 shows the HUD without its buttons; level 3 shows the second
    /// intro; level 4 slides in its popup; every other level starts play at once.
    /// </summary>
    public void ContinueGame()
    {
        levelIntroObjects.SetActive(false);
        if (Application.loadedLevelName == "TutorialHelp1" || LevelSelection.selectedLevel == 2)
        {
            levelIntroObjects2.SetActive(true);
            levelIntroText2.GetComponent<TextTyper>().enabled = true;

        }
        else if (Application.loadedLevelName == "TutorialHelp2")
        {
            _hud.SetActive(true);
            _hud.GetComponent<HUD>().shootButton.enabled = false;
            _hud.GetComponent<HUD>().zoomBtn.enabled = false;
            _hud.GetComponent<HUD>().gunChangeButton.enabled = false;
            EnableControl();
            _hud.GetComponent<HUD>().bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
        }
        else if (LevelSelection.selectedLevel == 3)
        {
            levelIntroObjects2.SetActive(true);
            levelIntroText2.GetComponent<TextTyper>().enabled = true;
        }
        else if (LevelSelection.selectedLevel == 4)
        {
            level4Popup.SetActive(true);
            // Slides the level 4 popup to its local origin over 1 s with an expo ease-out; play
            // resumes only through ConrinueLevel4.
            iTween.MoveTo(level4Popup.gameObject, iTween.Hash("x", (0), "y", (0), "z", 0.0f, "time", 1, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
        }
        else
        {
            _hud.SetActive(true);
            EnableControl();
            _hud.GetComponent<HUD>().bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
        }
    }
    void DisableControlSwipe()
    {
        mainHelicopter.GetComponentInChildren<RotationController>().enabled = false;

        print("disalbes now");
    }
    /// <summary>
    /// Turning the helicopter's RotationController back on is what lets the player look around;
    /// every continue handler except ContinueGameAfterTutoril calls it.
    /// </summary>
    void EnableControl()
    {
        mainHelicopter.GetComponentInChildren<RotationController>().enabled = true;
    }
    void ResetValues()
    {
        enemiesKilled = 0;
        headShot = 0;
        levelReward = 0;
    }
    public void FadeInImages2()
    {
        levelIntroImage2.GetComponent<Image>().CrossFadeAlpha(1.0f, 1.0f, false);
        levelIntroText2.GetComponent<Text>().CrossFadeAlpha(1.0f, 1.0f, false);
    }
    public void FadeInImages()
    {
        levelIntroImage.GetComponent<Image>().CrossFadeAlpha(1.0f, 1.0f, false);
        levelIntroText.GetComponent<Text>().CrossFadeAlpha(1.0f, 1.0f, false);
    }
    public void FadeOutImages()
    {
        levelIntroImage.GetComponent<Image>().CrossFadeAlpha(0.0f, 1.0f, false);
        levelIntroText.GetComponent<Text>().CrossFadeAlpha(0.0f, 1.0f, false);
    }
    /// <summary>
    /// Called after SwitchLevel, so in the two tutorial scenes these texts replace the level texts.
    /// </summary>
    void SwitchTutorialLevel()
    {
        if (Application.loadedLevelName == "TutorialHelp1")
        {
            levelNameText.text = "Welcome!";
            levelIntroText.text = "A special mission assigned to you for being a sharp shooter  \nand one of the best commando in the army.";
            levelIntroText2.text = "Check your controls\nKill the enemies, who have blocked the road.";
        }
        if (Application.loadedLevelName == "TutorialHelp2")
        {
            levelNameText.text = string.Empty;
            levelIntroText.text = "Let’s check your skills and go through the tutorials,\nwhich may help you in the game.";
        }
    }
    /// <summary>
    /// Only levels 1 to 20 have a case. Any other value leaves the texts as set in the scene and
    /// the damage value unchanged.
    /// </summary>
    void SwitchLevel()
    {
        switch (currentLevel)
        {

            case 1:
                levelNameText.text = "Kill 6 opponents";
                levelIntroText.text = "Eliminate all the enemies hiding in the city.";
                // In levels 1 and 2 the gun-change button stays disabled while onTimeLauncer is 0
                // or not yet saved.
                if (PlayerPrefs.GetInt("onTimeLauncer") == 0)
                {
                    _hud.GetComponent<HUD>().gunChangeButton.enabled = false;
                }
                PlayerHurtValueForEnemies = 1.0f;
                break;

            case 2:
                levelNameText.text = "Kill 12 enemies. Blow up TNT boxes near check-point";
                levelIntroText.text = "Survive the enemy attack at hospital to keep moving!";
                if (PlayerPrefs.GetInt("onTimeLauncer") == 0)
                {
                    _hud.GetComponent<HUD>().gunChangeButton.enabled = false;
                }
                PlayerHurtValueForEnemies = 1.0f;
                break;

            case 3:
                levelNameText.text = "Destroy 2 tankers";
                levelIntroText.text = "Kill before getting killed! Shoot all to accomplish the mission.";
                PlayerHurtValueForEnemies = 3.0f;
                break;

            case 4:
                PlayerHurtValueForEnemies = 5.0f;
                levelNameText.text = "Cross ‘3’ check points";
                levelIntroText.text = "Fire up enemies and blow them up to survive until the mission complete.";
                break;

            case 5:
                levelNameText.text = "Survive enemy’s attack";
                PlayerHurtValueForEnemies = 4.0f;
                levelIntroText.text = "Stronghold your army, keep moving to demolish the rivals";
                break;

            case 6:
                PlayerHurtValueForEnemies = 2.5f;
                levelNameText.text = "Blow Up Helicopter";
                levelIntroText.text = "Blow up your enemies while Crossing ‘3’ check points to complete the mission";
                break;

            case 7:
                PlayerHurtValueForEnemies = 3.5f;
                levelNameText.text = "Cross 3 check point:";
                levelIntroText.text = "Kill all the enemies before they kill you and finish the mission.";
                break;
            case 8:
                PlayerHurtValueForEnemies = 1.9f;
                levelNameText.text = "Blast 3 tankers:";
                levelIntroText.text = "Eliminate all the enemies hiding in the city.";
                break;

            case 9:
                PlayerHurtValueForEnemies = 3.0f;
                levelNameText.text = "Blow up 2 vehicles:";
                levelIntroText.text = "Survive the enemy attack at hospital to keep moving!";
                break;

            case 10:
                PlayerHurtValueForEnemies = 3.5f;
                levelNameText.text = "Break the barricade";
                levelIntroText.text = "Kill before getting killed! Shoot all to accomplish the mission.";
                break;

            case 11:
                levelNameText.text = "Blow up TNT boxes near check-point";
                PlayerHurtValueForEnemies = 3.5f;
                levelIntroText.text = "Fire up enemies and blow them up to survive until the mission complete.";
                break;

            case 12:
                PlayerHurtValueForEnemies = 3.0f;
                levelNameText.text = "Blow up TNT boxes near check-point";
                levelIntroText.text = "Stronghold your army, keep moving to demolish the rivals.";
                break;

            case 13:
                PlayerHurtValueForEnemies = 2.5f;
                levelNameText.text = "Blow up the TNT barrel ";
                levelIntroText.text = "Blow up your enemies while Crossing ‘2’ check points to complete the mission.";
                break;

            case 14:
                PlayerHurtValueForEnemies = 3.0f;
                levelNameText.text = "Blow up the TNT barrel ";
                levelIntroText.text = "Kill all the enemies before they kill you and finish the mission.";
                break;

            case 15:
                PlayerHurtValueForEnemies = 3.0f;
                levelNameText.text = "Survive enemy’s attack";
                levelIntroText.text = "Cross 3 check points to complete the level";
                break;

            case 16:
                PlayerHurtValueForEnemies = 3.0f;
                levelNameText.text = "Survive enemy’s attack";
                levelIntroText.text = "Survive the enemy attack at hospital to keep moving!";
                break;

            case 17:
                PlayerHurtValueForEnemies = 3.0f;
                levelNameText.text = "Survive enemy’s attack";
                levelIntroText.text = "Kill before getting killed! Shoot all to accomplish the mission.";
                break;

            case 18:
                PlayerHurtValueForEnemies = 3.0f;
                levelNameText.text = "Survive enemy’s attack";
                levelIntroText.text = "Fire up enemies and blow them up to survive until the mission complete.";
                break;

            case 19:
                PlayerHurtValueForEnemies = 3.0f;
                levelNameText.text = "Survive enemy’s attack";
                levelIntroText.text = "Stronghold your army, keep moving to demolish the rivals.";
                break;

            case 20:
                PlayerHurtValueForEnemies = 3.0f;
                levelNameText.text = "Survive enemy’s attack";
                levelIntroText.text = "Kill all the enemies before they kill you and finish the mission.";
                break;

        }
    }

    /// <summary>
    /// Runs after every Awake, so the values set here start each level, and the HUD stays hidden
    /// until a continue handler shows it.
    /// </summary>
    void Start()
    {
        _instance = this;
        playerHealth = 100;
        EnemyCount = 0;
        currentArea = 0;
        fadeBg.SetActive(false);
        sendAlert = false;
        isLevelComplete = false;
        isLevelFailed = false;
        _hud.SetActive(false);
    }
    public void ShowBulletTutorial()
    {
        numberOfBulletsObj.SetActive(true);
        // The helicopter route and rotation are both stopped so the player stays still while the
        // bullets help is shown.
        mainHelicopter.GetComponent<HelicopterManager>().enabled = false;
        mainHelicopter.GetComponentInChildren<RotationController>().enabled = false;
    }
    public void ShowHealthTutorial()
    {
        // Cancels any pending ShowHealthTutorial calls scheduled by name, so an earlier Invoke
        // cannot show the help a second time.
        CancelInvoke("ShowHealthTutorial");
        numberOfBulletsObj.SetActive(false);
        healthObj.SetActive(true);
    }
    /// <summary>
    /// Set once DisableAllHelps runs; CheckTargets then stops scheduling the bullet tutorial in
    /// TutorialHelp2.
    /// </summary>
    bool helpDone;
    public void DisableAllHelps()
    {
        mainHelicopter.GetComponent<HelicopterManager>().enabled = true;
        mainHelicopter.GetComponentInChildren<RotationController>().enabled = true;
        helpDone = true;
        numberOfBulletsObj.SetActive(false);
        healthObj.SetActive(false);
        print("disabled aal helps");
    }
    /// <summary>
    /// For example, with allTargetsList {3, 5} and currentArea 1, the third kill (with sendAlert
    /// true) clears EnemyCount and moves the helicopter on after 1 s; 1 is less than 2, so the
    /// level continues. In area 2 the fifth kill also completes the level. currentArea is read here
    /// but not changed.
    /// </summary>
    public void CheckTargets()
    {
        if (EnemyCount >= allTargetsList[currentArea - 1] && sendAlert == true)
        {
            print("target completed in current area " + currentArea);
            EnemyCount = 0;
            Invoke("ActivateHelicopterWayPoints", 1.0f);

            if (Application.loadedLevelName == "TutorialHelp2" && helpDone == false)
            {
                Invoke("ShowBulletTutorial", 2);
            }
            if (currentArea >= allTargetsList.Length)
            {
                print("level completed");
                _hud.SetActive(false);
                _instance.allPlayerGuns.GetComponent<CurrentGunHandling>().StopShoot();
                DisableControls();
                // Every completed level or tutorial adds one to the stored NoOfEnergies count.
                PlayerPrefs.SetInt("NoOfEnergies", PlayerPrefs.GetInt("NoOfEnergies") + 1);
                isLevelComplete = true;
                if (Application.loadedLevelName == "TutorialHelp2")
                {
                    PlayerPrefs.SetInt("playedTutorial", 1);

                }
                // The unlock only moves forward. Finishing level 5 with unlockLevels at 5 stores
                // 6, but replaying level 3 with 6 unlocked leaves it alone, and tutorial scenes
                // never change it.
                if (LevelSelection.selectedLevel >= PlayerPrefs.GetInt("unlockLevels"))
                {

                    if (Application.loadedLevelName != "TutorialHelp1" && Application.loadedLevelName != "TutorialHelp2")
                        PlayerPrefs.SetInt("unlockLevels", LevelSelection.selectedLevel + 1);

                }
                print(" total levels unlocked " + PlayerPrefs.GetInt("unlockLevels"));
                // The completion sequence is staged in time: the camera moves at 3 s, the victory
                // animation starts at 5 s and the result screen loads at 7 s.
                Invoke("ChangeCamera", 3.0f);
                Invoke("CallVictoryAnimation", 5.0f);
                Invoke("CallLevelComplete", 7.0f);
            }
        }
    }
    /// <summary>
    /// Requires an object tagged MainCamera that has both CameraShakeNew and CamZoom attached, or
    /// this method throws.
    /// </summary>
    void DisableControls()
    {
        mainHelicopter.GetComponent<HelicopterManager>().enabled = false;
        mainHelicopter.GetComponentInChildren<RotationController>().enabled = false;
        GameObject.FindWithTag("MainCamera").GetComponent<CameraShakeNew>().enabled = false;
        GameObject.FindWithTag("MainCamera").GetComponent<CamZoom>().enabled = false;
    }
    void ChangeCamera()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<CamZoom>().ZoomOut();
        // Random.Range with ints excludes the upper bound, so it returns 0, 1 or 2. Only 1 selects
        // state 25, about one time in three, and 0 or 2 select 26.
        winRandomAnim = Random.Range(0, 3);
        if (winRandomAnim == 1)
        {
            mainPlayer.GetComponent<Animator>().SetInteger("playerCount", 25);
        }
        else
        {
            mainPlayer.GetComponent<Animator>().SetInteger("playerCount", 26);
        }
        // The camera moves to local z 5.75 over 6 s while rotating over 2 s, so it turns to face
        // the player before it finishes backing away.
        iTween.MoveTo(GameObject.FindWithTag("MainCamera").gameObject, iTween.Hash("x", (0), "y", (0), "z", 5.75f, "time", 6, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
        iTween.RotateTo(GameObject.FindWithTag("MainCamera").gameObject, iTween.Hash("x", (357f), "y", (205.46), "z", 0.0f, "time", 2, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
    }
    void CallVictoryAnimation()
    {
        victoryAnimation.SetActive(true);
        fadeBg.SetActive(true);
    }

    public void LoadTutorial2()
    {
        Loading.nextlevel = "TutorialHelp2";
        Application.LoadLevel("Loading");
    }
    public void LevelSelectionAfterTutorial()
    {
        Application.LoadLevel("TutorialLevelComplete");
    }
 
    /// <summary>
    /// Tutorial scenes stay loaded and show their own completion popup. From level 20 upward the
    /// game returns to the Menu through the Loading scene, and every other level opens the
    /// LevelCompleted scene.
    /// </summary>
    void CallLevelComplete()
    {

        if (Application.loadedLevelName == "TutorialHelp1")
        {
            mainHelicopter.GetComponentInChildren<RotationController>().enabled = false;
            mainHelicopter.GetComponent<HelicopterManager>().enabled = false;
            victoryAnimation.SetActive(false);
            DisableControls();
            allPlayerGuns.GetComponent<CurrentGunHandling>().guns[0].GetComponentInChildren<BulletPointRayCast>().enabled = false;
            tutorialLevelCompletePopup1.SetActive(true);
        }
        else if (Application.loadedLevelName == "TutorialHelp2")
        {
            mainHelicopter.GetComponentInChildren<RotationController>().enabled = false;
            mainHelicopter.GetComponent<HelicopterManager>().enabled = false;
            victoryAnimation.SetActive(false);
            DisableControls();
            allPlayerGuns.GetComponent<CurrentGunHandling>().guns[0].GetComponentInChildren<BulletPointRayCast>().enabled = false;
            tutorialLevelCompletePopup2.SetActive(true);

        }
        else if (LevelSelection.selectedLevel >= 20)
        {
            Loading.nextlevel = "Menu";
            Application.LoadLevel("Loading");
        }
        else
        {
            Application.LoadLevel("LevelCompleted");
        }
    }

    /// <summary>
    /// Needs an object tagged "driver" with an Animator; its "drive" trigger starts as the
    /// helicopter route resumes.
    /// </summary>
    void ActivateHelicopterWayPoints()
    {
        mainHelicopter.GetComponent<HelicopterManager>().enabled = true;
        GameObject.FindGameObjectWithTag("driver").GetComponent<Animator>().SetTrigger("drive");
    }

    /// <summary>
    /// The guard makes repeated calls, or a call after the level is won, do nothing, so the failure
    /// sequence and scene load happen once.
    /// </summary>
    public void GameOver()
    {
        if (!isLevelFailed && !isLevelComplete)
        {
            // Every area object listed by HelicopterManager is deactivated, stopping the action in
            // all areas at the moment of failure.
            for (int areasL = 0; areasL < mainHelicopter.GetComponent<HelicopterManager>().totalAreas.Length; areasL++)
            {
                mainHelicopter.GetComponent<HelicopterManager>().totalAreas[areasL].SetActive(false);

            }
            isLevelFailed = true;
            _hud.SetActive(false);
            for (int areasL = 0; areasL < mainHelicopter.GetComponent<HelicopterManager>().totalAreas.Length; areasL++)
            {
                mainHelicopter.GetComponent<HelicopterManager>().totalAreas[areasL].SetActive(false);

            }
            // All three HUD cursors are hidden before the camera pulls back to show the player's
            // failure animation (state 27).
            _hud.GetComponent<HUD>().cursor1.SetActive(false);
            _hud.GetComponent<HUD>().cursor2.SetActive(false);
            _hud.GetComponent<HUD>().cursor3.SetActive(false);
            _instance.allPlayerGuns.GetComponent<CurrentGunHandling>().StopShoot();
            DisableControls();
            mainPlayer.GetComponent<Animator>().SetInteger("playerCount", 27);
            iTween.MoveTo(GameObject.FindWithTag("MainCamera").gameObject, iTween.Hash("x", (0), "y", (0), "z", 5.75f, "time", 6, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
            iTween.RotateTo(GameObject.FindWithTag("MainCamera").gameObject, iTween.Hash("x", (357f), "y", (205.46), "z", 0.0f, "time", 2, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
            // The LevelFailed scene loads 4 s later, by which time the 2 s camera rotation has
            // finished.
            Invoke("CallLevelFail", 4.0f);
            GameObject.FindWithTag("MainCamera").GetComponent<CamZoom>().ZoomOut();
        }
    }

    void CallLevelFail()
    {
        Application.LoadLevel("LevelFailed");
    }
}
