/*
 * Runs a level-selection screen: the highest unlocked level is stored in PlayerPrefs under
 * "UnlockedLevel", and the arrow buttons step levelNum between 1 and 10. Each step loads that
 * level's number and preview sprites from Resources and shows a lock overlay when the level is
 * above the unlocked one. Drive either slides a lock dialog in or saves "Level" and loads the
 * Level_1 scene. Back and Escape return to "Truck Selection". Start must subscribe the button
 * handlers before any click can reach them.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {

    public GameObject levelNumber;
    public GameObject levelImage;
    public GameObject lockedImage;
    public GameObject leftBtn;
    public GameObject rightBtn;
    public GameObject backBtn;
    public GameObject driveBtn;
    public GameObject lockDialog;
    public GameObject lockDialogOkButton;
    public GameObject loadingImage;

    [SerializeField]
    public AudioClip clickSound;
    private AudioSource clickSource;

    /// <summary>
    /// Read once in Start; shown levels above it get the lock overlay and open the lock dialog on
    /// drive.
    /// </summary>
    private int unlockLevelNum;

    /// <summary>
    /// The level currently shown, kept in 1..10 by the next and previous handlers.
    /// </summary>
    private int levelNum = 1;

    void OnApplicationQuit() {

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
        }
    }

    /// <summary>
    /// On mobile, coming back from pause (pauseStatus false) calls AGameUtils.initAnalytics again;
    /// other platforms do nothing here.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!pauseStatus)
            {
                AGameUtils.initAnalytics();
            }
        }
    }


    void Start() {
        // GetInt returns 0 for a missing key, so a first run stores 1 and level 1 starts unlocked.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0) {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
        }
        unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        clickSource = gameObject.AddComponent<AudioSource>();
        leftBtn.GetComponent<DialogButton>().TouchDown_Click_Event += previousButtonClicked;
        rightBtn.GetComponent<DialogButton>().TouchDown_Click_Event += nextButtonClicked;
        driveBtn.GetComponent<DialogButton>().TouchDown_Click_Event += driveButtonClicked;
        backBtn.GetComponent<DialogButton>().TouchDown_Click_Event += backButtonClicked;
        lockDialogOkButton.GetComponent<DialogButton>().TouchDown_Click_Event += lockedDialogButtonClicked;
        // Sprites are found by a path suffix; with levelNum 1 the paths end in level_num_1 and
        // level_selection_num_1.
        levelNumber.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/LevelSelection/LevelNumbers/level_num_" + levelNum, typeof(Sprite)) as Sprite;
        levelImage.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/LevelSelection/images/level_selection_num_" + levelNum, typeof(Sprite)) as Sprite;
        // Level 1 is shown first, so there is no previous level and the left arrow starts hidden.
        leftBtn.SetActive(false);
        lockedImage.SetActive(false);
    }
    void Update() {

        // Escape, which Unity also reports for the Android back key, leaves without touching the
        // saved Level.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("Truck Selection");
        }

    }
    void backButtonClicked(GameObject sender) {
        clickSource.PlayOneShot(clickSound);
        // The saved Level is reset to 1 before leaving.
        PlayerPrefs.SetInt("Level", 1);
        Application.LoadLevel("Truck Selection");
    }
    void driveButtonClicked(GameObject sender) {
        clickSource.PlayOneShot(clickSound);
        // With unlockLevelNum 3 and levelNum 4, the lock dialog moves to y 0 over one second
        // instead of a scene loading.
        if (levelNum > unlockLevelNum) {
            iTween.MoveTo(lockDialog, iTween.Hash("y", 0.0f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
        }else {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // The banner is hidden only when the value stored under MoPubAds._RemoveAdPrefs is
                // 0.
                if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
                {
                    MoPubAds.hideBanner();
                }
            }
            Debug.Log("Level Number " + levelNum);
            // Every level loads the same Level_1 scene, so the chosen number is carried only by
            // the saved Level pref.
            PlayerPrefs.SetInt("Level", levelNum);
            loadingImage.SetActive(true);
            Application.LoadLevel("Level_1");
        }
    }

    void nextButtonClicked(GameObject sender) {
        clickSource.PlayOneShot(clickSound);
        // Both arrows are enabled first, and the clamp then hides the one at an end; stepping from
        // 9 to 10 hides the right arrow.
        leftBtn.SetActive(true);
        rightBtn.SetActive(true);
        levelNum++;
        if (levelNum >= 10) {
            levelNum = 10;
            rightBtn.SetActive(false);
        }

        levelNumber.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/LevelSelection/LevelNumbers/level_num_" + levelNum, typeof(Sprite)) as Sprite;
        levelImage.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/LevelSelection/images/level_selection_num_" + levelNum, typeof(Sprite)) as Sprite;

        // The lock overlay is worked out again after each step, so it follows the newly shown
        // level.
        if (levelNum > unlockLevelNum){
            lockedImage.SetActive(true);
        } else {
            lockedImage.SetActive(false);
        }
    }
    void previousButtonClicked(GameObject sender) {
        clickSource.PlayOneShot(clickSound);
        leftBtn.SetActive(true);
        rightBtn.SetActive(true);
        // This mirrors nextButtonClicked, clamping at the lower bound 1 and hiding the left arrow
        // there.
        levelNum--;
        if (levelNum <= 1) {
            levelNum = 1;
            leftBtn.SetActive(false);
        }

        levelNumber.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/LevelSelection/LevelNumbers/level_num_" + levelNum, typeof(Sprite)) as Sprite;
        levelImage.GetComponent<SpriteRenderer>().sprite = Resources.Load("2D/LevelSelection/images/level_selection_num_" + levelNum, typeof(Sprite)) as Sprite;
  
        if (levelNum > unlockLevelNum) {
            lockedImage.SetActive(true);
        } else {
            lockedImage.SetActive(false);
        }
    }

    void lockedDialogButtonClicked(GameObject sender) {
        // Moves the dialog back to y -5 with the same one-second easing, undoing the move made in
        // driveButtonClicked.
        iTween.MoveTo(lockDialog, iTween.Hash("y", -5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
    }

}
