/*
 * Runs the driving HUD for one level. Each frame it counts down the level time, turns what is left
 * into the time bar's scale and an earning bracket, and loads the "Game Over" scene with the
 * results saved in PlayerPrefs. Touches on the HUD buttons set speed, brake, boost and gear
 * direction on the VehiclesManager, and mouse clicks handle pause and headlights. showProgressBar
 * records one checkpoint object; the progress animation's finished event comes back to
 * progressbarFinished, which sets the objective flags and starts the dialog or end-of-level
 * chains. Those chains are linked through iTween oncomplete callbacks, which call methods of this
 * object by name.
 */
using UnityEngine;
public class HudCameraScript : MonoBehaviour {
	public Camera HudCamera;
	public GameObject pauseButton;
	public GameObject lightButton;
	public GameObject raceButton;
	public GameObject breakButton;
	public GameObject gearButton;
	public GameObject nitroButton;
	
	private bool raceIsOn;
	
	
	/// <summary>
	/// Gear direction, copied into vehicleManager.speed while race or nitro is held. The gear
	/// button moves it from 1 to -1 and from -1 or 0 back to 1.
	/// </summary>
	public float direction = 1;
	
	/// <summary>
	/// When true, the time bar stops following mytime, but mytime itself keeps counting down.
	/// </summary>
	public bool timeStopped;
	/// <summary>
	/// Shared raycast result, overwritten by each touch ray and then by the mouse ray every frame.
	/// </summary>
	RaycastHit hit;
	Ray myRay;
	Ray ray;
	Touch touch;
	
	public GameObject timeBar;
	public GameObject progressBar;
	public GameObject lifesNumber;
	
	public GameObject objectiveDialog;
	public GameObject objectiveText;
	public GameObject levelStrip;

	public GameObject insideView;
	public GameObject outsideView;
	
	public GameObject pauseMenu;
	public GameObject pauseMainMenuButton;
	public GameObject pauseRestartButton;
	public GameObject pauseResumeButton;
	private GameObject lifeAndTimeBar;

	public GameObject hudObj;

	public GameObject checkListDialog;
	/// <summary>
	/// Base height for the checklist slide: the dialog is shown at this y plus 5 and hidden at this
	/// y minus 5.
	/// </summary>
	private Vector3 checkListDialogOldPosition;

	public GameObject objectiveCheck;
	public GameObject OutSideCamera;
	public GameObject mapCamera;
	
	public bool isPause;
	public bool gameOver;
	
	public float mytime;
	/// <summary>
	/// Fraction of level time left. Update writes it as the time bar's x scale, and gameCalculation
	/// uses it for the earning brackets and the time-up check.
	/// </summary>
	public float timeBarValue;
	public float totalTime;
	
	public bool insideCamera=true;
	public int lifes;
	
	public int earning;
	
	public bool startPosition;
	public bool endPosition;
	public bool gasStation;
	public bool repairShop;
	public bool sleepStation;
	
	/// <summary>
	/// Gate for consumeLife. It is cleared when a life is taken and set again when the life
	/// counter's pulse finishes, on resume, or at once in Level_0.
	/// </summary>
	private bool consumeLifeFlag;
	
	private float timebarOffsetx = 0f;
	
	private int isLightOn=0;
	
	//audio clips
	public AudioClip hornClip;
	public AudioClip breakClip;
	public AudioClip busStartClip;
	public AudioClip busSoundClip;
	public AudioClip crashSoundClip;
	public AudioClip lightSoundClip;
	public AudioClip bumpClip;
	public AudioClip ringCollectionClip;
	
	/// <summary>
	/// mAudioSource plays the engine start, mAudioSource1 loops the engine sound, and mAudioSource2
	/// carries every one-shot effect.
	/// </summary>
	private AudioSource mAudioSource;
	private AudioSource mAudioSource1;
	private AudioSource mAudioSource2;
	private bool checkListDialogeShown;
	
	public VehiclesManager vehicleManager;
	public Timer startTimer ;
	public Timer endTimer ;
	public Timer hornTimer ;	
	
	/// <summary>
	/// Blocks repeat brake sounds until hornTimer toggles in Update.
	/// </summary>
	private bool isBrakeApplied = false;
	
	private bool loadNextLevelAfterDelay;
	private double delayTimer = 0.0;
	
	/// <summary>
	/// Records whether the outside camera was active when the start animation began, so
	/// enableStartObjects only turns it back on if it had been on.
	/// </summary>
	private bool outSideCamera;
	
	/// <summary>
	/// Static, so it can be changed without a reference to this component; Update copies it into
	/// the outside camera's follow height every frame.
	/// </summary>
	public static float outsideCamHeight = 2f;
	void OnApplicationQuit() {
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}
	
	/// <summary>
	/// Creates the timers before Start and Update use them. The start and end timers get a duration
	/// of 4, and the brake-sound hold gets 2.
	/// </summary>
	void Awake()
	{
		timeStopped = false;
		startTimer = new Timer();
		startTimer.SetTimeDuration (4);
		endTimer = new Timer();
		endTimer.SetTimeDuration (4);
		hornTimer = new Timer();
		hornTimer.SetTimeDuration (2);
	}
	
	// Use this for initialization
	void Start () {	
		Debug.Log ("Hud Camera Script");
		// Three separate sources, so Stop or a new clip on one source leaves the sounds on the
		// others playing.
		mAudioSource = gameObject.AddComponent<AudioSource>();
		mAudioSource1 = gameObject.AddComponent<AudioSource>();
		mAudioSource2 = gameObject.AddComponent<AudioSource>();
		setLevelValues();
		// Must come after setLevelValues so that the bar fraction is relative to this level's
		// time.
		totalTime = mytime;
		// Until the countdown first runs, timeBarValue is the bar's authored scale, which Update
		// writes back unchanged.
		timeBarValue = timeBar.transform.localScale.x;
		Debug.Log("Time Bar value "+ timeBarValue);
		consumeLifeFlag = true;
		gameOver = false;
		// The strip sprite is chosen by the saved level; for example, level 3 loads ".../l3". It
		// then slides to x 0 after 1 s and out to x -8 after 2 s, each move taking 1 s.
		levelStrip.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load ("2D/LevelSelection/Levels Text/l"+PlayerPrefs.GetInt("Level").ToString(), typeof(Sprite));
		iTween.MoveTo(levelStrip,iTween.Hash("x",0,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none ,"time",1.0,"delay",1.0));
		iTween.MoveTo(levelStrip,iTween.Hash("x",-8,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none ,"time",1.0,"delay",2.0));
		
		// Subscribed once here; progressbarFinished runs each time the progress bar raises its
		// finished event.
		progressBar.GetComponent<AnimationEventsScript>().progressBarFinished_Event+= progressbarFinished;
		lifeAndTimeBar = GameObject.Find("life and time");
		
		// Hiding this bar in Level_0 also stops the countdown, because gameCalculation only counts
		// while the bar is active.
		if(Application.loadedLevelName=="Level_0")
			lifeAndTimeBar.SetActive(false);
	}
			
	// Update is called once per frame
	void Update () {
		loadNextLevelAfterDelay = false;
		gameCalculation();
		// delayTimer grows by 0.1 plus the frame time on each frame this flag is set; at 10 or
		// more the Game Over scene loads.
		if(loadNextLevelAfterDelay) {
			delayTimer+=0.1+Time.deltaTime;
		}
		
		if(delayTimer>=10) {
			Debug.Log("Load Game Over");
			Application.LoadLevel("Game Over");
		}
		
		
		
		// Once hornTimer.Toggle returns true, a new brake sound is allowed again.
		if((hornTimer != null) &&hornTimer.Toggle()){
			hornTimer.Stop();
			isBrakeApplied=false;	
		}
		// Ends the start sequence by restoring the HUD, and the outside camera if it had been on.
		if((startTimer != null) &&startTimer.Toggle()){
			startTimer.Stop();
		 	enableStartObjects(true);
		}
		
		// While the end timer is running, the load waits for it to toggle. When it is not started,
		// animateTruckForEnd runs every frame and loads as soon as endPosition is true.
		if((endTimer != null) &&endTimer.Toggle()){
			endTimer.Stop();
			animateTruckForEnd();
		}
		else if(!endTimer.isStarted)
		{
			animateTruckForEnd();
		}
		
		if(OutSideCamera!=null){
			OutSideCamera.GetComponent<SmoothFollowCSharp>().height = outsideCamHeight;
		}
		
		// Touch functions
		for(int i =0; i< Input.touchCount;i++ ) {
				touch = Input.GetTouch(i);
				ray = HudCamera.ScreenPointToRay(touch.position);
			if (Physics.Raycast(ray, out hit)){
				if(touch.phase == TouchPhase.Began) {
					touchBegainFunctions(hit);
					
				}
				if(touch.phase == TouchPhase.Ended) {
					touchEndFunctions(hit);
				}
				
				
			}
		
		}
		// Mouse Touch functions
			myRay = HudCamera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(myRay, out hit)){
			if(Input.GetMouseButtonUp(0)&&!isPause){
				BtnFunctions(hit);
				}
		}
		
		// Time bar value Tranformation
		
		timeBar.transform.localScale = new Vector3(timeBarValue,1f,1f);
		lifesNumber.transform.GetComponent<TextMesh>().text=" x "+lifes;
	}
	
	/// Function Performed on touch bagain and end**************
	void touchBegainFunctions(RaycastHit mhit){
		if(mhit.collider.gameObject == raceButton.gameObject){
			raceButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/Race1", typeof(Sprite));
			raceIsOn = true;
			vehicleManager.speed = direction;
		}
		
		if(mhit.collider.gameObject == breakButton.gameObject){
			raceIsOn = false;
			breakButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/Break1", typeof(Sprite));
			vehicleManager.carBrake = true;
		}
		
		if(mhit.collider.gameObject == nitroButton.gameObject){
			vehicleManager.speed = direction;
			vehicleManager.carBoost = true;
			nitroButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/nos2", typeof(Sprite));
		}
	}
	
	/// <summary>
	/// Any touch ending over a collider releases every held control: speed goes to 0, boost and
	/// brake go off, and the normal sprites come back. The gear button also flips direction, so
	/// taps starting from 1 give -1, 1, -1.
	/// </summary>
	void touchEndFunctions(RaycastHit mhit){
		if(hit.collider.gameObject == gearButton.gameObject)
		{
			if(direction == 0){
					gearButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/Gear1", typeof(Sprite));
					direction = 1;
			
			}     
			else if(direction == 1){
					gearButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/Gear3", typeof(Sprite));
					direction = -1;
			}
			else if(direction == -1){
					gearButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/Gear1", typeof(Sprite));
			 		direction = 1;
			}	
		}
		
		raceIsOn = false;
		raceButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/Race", typeof(Sprite));
		breakButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/Break", typeof(Sprite));
		nitroButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/nos1", typeof(Sprite));
		vehicleManager.speed = 0;
		vehicleManager.carBoost = false;
		vehicleManager.carBrake = false;
	}
	
	void BtnFunctions(RaycastHit mhit){
		////pause Btn****
		if(mhit.collider.gameObject == pauseButton.gameObject){
			// The brake is set before pausing; resumeFunction clears it again.
			vehicleManager.carBrake = true;
			pauseFunction ();
			Debug.Log ("Paused With Leadbolt interstitial ");
		}
		if(mhit.collider.gameObject == lightButton.gameObject){
			lightFunction ();
			
		}
	}
	
	/// <summary>
	/// Called once per frame from Update, before the timers and input are handled.
	/// </summary>
	public void gameCalculation()
	{	
		
		checkLevelCompleteFlags();
		
		
 		if(!isPause && lifeAndTimeBar && lifeAndTimeBar.activeSelf)
		{
			// While paused, timeScale is 0, so deltaTime is 0 and this check also keeps the
			// countdown still.
			mytime -= Time.deltaTime;
			if(!gameOver && !timeStopped){
				// Example: totalTime 130 and mytime 65.02 with a frame time of 0.02 give 65/130 =
				// 0.5.
				timeBarValue = (mytime-Time.deltaTime)/totalTime;
			}
		}
		// Time-up and crash both record zero earning and time and a reason string before loading
		// the Game Over scene.
		if(timeBarValue <= 0){
			
			gameOver = true;
			PlayerPrefs.SetInt ("Earning",0);
			PlayerPrefs.SetInt ("Time",0);
			PlayerPrefs.SetString ("GameOver","TimeUp");
			Application.LoadLevel ("Game Over");
		}
		
		if(lifes <= 0){
			gameOver = true;
			PlayerPrefs.SetInt("Earning",0);
			PlayerPrefs.SetInt("Time",0);
			PlayerPrefs.SetString("GameOver","Crash");
			Application.LoadLevel ("Game Over");
		}
		
		// The checks run in order and later ones overwrite earlier ones. So 0.9 gives 200, 0.6
		// gives 150, exactly 0.5 gives 120, exactly 0.3 gives 90, and exactly 0.8 stays at 150. A
		// negative value leaves earning unchanged.
		if(timeBarValue <= 0.8 && timeBarValue >= 0.5){
			earning = 150;
		}
		if(timeBarValue <= 0.5 && timeBarValue >= 0.3){
			earning = 120;
		}
		if(timeBarValue <= 0.3 && timeBarValue >= 0){
			earning = 90;
		}	
		else if(timeBarValue >0.8)
		{
			earning = 200;
		}
	}
	
	/// <summary>
	/// Saves the level-complete results; the remaining time is truncated, so 42.7 s is stored as
	/// 42.
	/// </summary>
	public void setPrefrences()
	{	
		
		
		
		PlayerPrefs.SetInt("Earning",earning);
		PlayerPrefs.SetInt("Time",(int)mytime);
		PlayerPrefs.SetString("GameOver","LevelComplete");
	}
	public void loadNextLevel()
	{
			Application.LoadLevel ("Game Over");
	}
	
	/// <summary>
	/// Hides the HUD and, if it is on, the outside camera until startTimer toggles in Update, which
	/// calls enableStartObjects(true).
	/// </summary>
	public void truckStartAnimation()
	{
		Debug.Log("Start Animation of Truck");
		startTimer.StartTimer();
		outSideCamera = OutSideCamera.activeSelf;
		enableStartObjects(false);
	}
	public void enableStartObjects(bool enable){
		if(outSideCamera)
			OutSideCamera.SetActive (enable);
		hudObj.SetActive(enable);
	}
	
	/// <summary>
	/// Loads the Game Over scene only after an end checkpoint has set endPosition.
	/// </summary>
	public void animateTruckForEnd(){
		if(endPosition)
			loadNextLevel();
	}
	
				
	/// <summary>
	/// Hides every view and the HUD camera, saves the results, then starts endTimer; Update loads
	/// the Game Over scene when that timer toggles.
	/// </summary>
	public void animateTruck()
	{
		OutSideCamera.SetActive(false);
		insideView.SetActive(false);
		outsideView.SetActive(false);
		insideCamera = false;
		HudCamera.enabled=false;
		hudObj.SetActive(false);
		setPrefrences();
		endTimer.StartTimer();
	}
	/// <summary>
	/// Same steps as animateTruck.
	/// </summary>
	public void animate2Truck()
	{
		OutSideCamera.SetActive(false);
		insideView.SetActive(false);
		outsideView.SetActive(false);
		insideCamera = false;
		HudCamera.enabled=false;
		hudObj.SetActive(false);
		setPrefrences();
		endTimer.StartTimer();
	}
	
	public void checkLevelCompleteFlags()
	{
		
		// Runs setPrefrences on each frame that the delayed-load flag is set.
		if(loadNextLevelAfterDelay)
		{
			setPrefrences();
		}
	}
	
	public void playHorn()
	{	
		if(mAudioSource2!=null)
			mAudioSource2.PlayOneShot(hornClip);
	}
	
	public void playCrashSound()
	{
		if(mAudioSource2!=null)
			mAudioSource2.PlayOneShot(crashSoundClip);
	}
	
	public void playLightSound()
	{
		if(mAudioSource2!=null)
			mAudioSource2.PlayOneShot(lightSoundClip);
	}
	
	public void playRingCollectionSound()
	{
		if(mAudioSource2!=null)
			mAudioSource2.PlayOneShot(ringCollectionClip);
	}
	
	/// <summary>
	/// Stops mAudioSource2, which carries every one-shot effect, not only the horn.
	/// </summary>
	public void stopHorn()
	{
		if(mAudioSource2!=null)
			mAudioSource2.Stop();
	}
	
	
	public void playBusStart()
	{
		if(mAudioSource!=null)
			mAudioSource.PlayOneShot(busStartClip);
	}
	
	/// <summary>
	/// Plays at most once per hornTimer run; the timer restarts here and Update clears the guard
	/// when it toggles.
	/// </summary>
	public void playBreakSound()
	{
		if(isBrakeApplied)
		{
			return;
		}
		isBrakeApplied = true;
		if(mAudioSource2!=null)
			mAudioSource2.PlayOneShot(breakClip);
		hornTimer.StartTimer();
	}
	
	/// <summary>
	/// Replaces the clip on the loop source and restarts it from the start.
	/// </summary>
	public void playBusSound()
	{
		if(mAudioSource1!=null){
			mAudioSource1.clip = busSoundClip;
			mAudioSource1.loop = true;
			mAudioSource1.Play();
		}
	}
	public void stopBusSound()
	{
		if(mAudioSource1!=null)
			mAudioSource1.Stop();
	}	
	
	public void consumeLife(){
		
		// The counter pulses in four 0.3 s steps ending at 1.2 s, when oncomplete re-arms the
		// flag. Calls during that window take no life.
		if(consumeLifeFlag) {
			playCrashSound();
			lifes --;
			consumeLifeFlag = false;
			
			iTween.ScaleTo(lifesNumber,iTween.Hash("x",0.2f,"y",0.2f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",0.3));
			
			iTween.ScaleTo(lifesNumber,iTween.Hash("x",0.1f,"y",0.1f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",0.3,"delay",0.3));
			
			iTween.ScaleTo(lifesNumber,iTween.Hash("x",0.2f,"y",0.2f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",0.3,"delay",0.6));
			
			iTween.ScaleTo(lifesNumber,iTween.Hash("x",0.1f,"y",0.1f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",0.3,"delay",0.9,"oncomplete","setConsumeLifeFlag","oncompletetarget",this.gameObject));
			
			
			// In Level_0 the flag is re-armed at once, so each call takes a life.
			if(Application.loadedLevelName =="Level_0"){
				setConsumeLifeFlag();
			}			
		}
	}
	
	public void setConsumeLifeFlag()
	{
		this.consumeLifeFlag = true;
	}
	
	void startFunction(){
		playBusStart();
		playBusSound();
	}
	
	public void pauseFunction()
	{
		// Setting timeScale to 0 freezes deltaTime-based counting and scaled-time tweens. Touch
		// input is still read while paused.
		Time.timeScale = 0;
		isPause = true;
		hudObj.SetActive(false);
		pauseMenu.SetActive(true);
		if(checkListDialogeShown)
			hideCheckListDialog();
	}
	
	public void resumeFunction()
	{
		Time.timeScale = 1;
		isPause = false;
		hudObj.SetActive (true); 
		pauseMenu.SetActive (false);
		// Re-arms life loss even if a pulse animation was cut off by the pause.
		setConsumeLifeFlag();
		vehicleManager.carBrake = false;		
	}
	
	/// <summary>
	/// Toggles between the inside view and the outside camera and view, keeping insideCamera in
	/// step.
	/// </summary>
	public void switchCameraFunction()
	{
		if(insideCamera)
		{
			OutSideCamera.SetActive(true);
			insideView.SetActive(false);
			outsideView.SetActive(true);
			insideCamera = false;
		}
		else
		{
			OutSideCamera.SetActive(false);
			outsideView.SetActive(false);
			insideView.SetActive(true);
			insideCamera = true;
		}
	}
	
	public void lightFunction()
	{		
		vehicleManager.toggleHeadLights();
		// isLightOn tracks only the button sprite; it stays in sync with the headlights only if
		// toggleHeadLights is called from nowhere else.
		if(isLightOn ==0)
		{
			lightButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/HeadlightOn", typeof(Sprite));
			isLightOn=1;
		}
		else
		{
			lightButton.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/GamePlay/HeadlightOff", typeof(Sprite));
			isLightOn=0;
		}
	}
	
	
	/// <summary>
	/// Every dialog slides up 5 units over 1 s. Then hideObjectiveBar slides it back down after 1 s
	/// and calls showNextObjective.
	/// </summary>
	public void showLoadingDialog()
	{
					objectiveDialog.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/Dialogs/Loading", typeof(Sprite));
					iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y+5,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none ,"time",1.0,"oncomplete","hideObjectiveBar","oncompletetarget",this.gameObject));
			

	}
	
	public void showStartDialog1()
	{
					objectiveDialog.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/Dialogs/Loading", typeof(Sprite));
					iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y+5,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none ,"time",1.0,"oncomplete","hideObjectiveBar","oncompletetarget",this.gameObject));
		
	}
	
	/// <summary>
	/// Also queues the checklist and calls animateTruckForEnd, which loads at once only if
	/// endPosition is already true.
	/// </summary>
	public void showUnloadingDialog()
	{
            
            objectiveDialog.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/Dialogs/Unloading", typeof(Sprite));
			iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y+5,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none ,"time",1.0,"oncomplete","hideObjectiveBar","oncompletetarget",this.gameObject));
			
			showCheckListDialog();
			
			
			
			Debug.Log("animating truck and then loading next scene in 15 seconds");
			animateTruckForEnd();
	}
	/// <summary>
	/// Unlike showUnloadingDialog, this starts the timed end sequence through animateTruck.
	/// </summary>
	public void show1UnloadingDialog()
	{
        
            objectiveDialog.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/Dialogs/Unloading", typeof(Sprite));
			iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y+5,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none ,"time",1.0,"oncomplete","hideObjectiveBar","oncompletetarget",this.gameObject));
			
			
			
			Debug.Log("animating truck and then loading next scene in 15 seconds");
			animateTruck();
	}
	public void show2UnloadingDialog()
	{
        
            objectiveDialog.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/Dialogs/Unloading", typeof(Sprite));
			iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y+5,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none ,"time",1.0,"oncomplete","hideObjectiveBar","oncompletetarget",this.gameObject));
			
			
			
			Debug.Log("animating truck and then loading next scene in 15 seconds");
			animate2Truck();
	}
	
	/// <summary>
	/// Station dialogs also queue the checklist slide.
	/// </summary>
	public void showGasStationDialog()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/Dialogs/GasStation", typeof(Sprite));
			iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y+5,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none ,"time",1.0,"oncomplete","hideObjectiveBar","oncompletetarget",this.gameObject));
			showCheckListDialog();
	}
	
	public void showSleepingDialog()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/Dialogs/SleepingPoint", typeof(Sprite));
			iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y+5,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none ,"time",1.0,"oncomplete","hideObjectiveBar","oncompletetarget",this.gameObject));
			showCheckListDialog();
	}
	
	
	public void showRepairDialog()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/Dialogs/RepairShop", typeof(Sprite));
			iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y+5,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none ,"time",1.0,"oncomplete","hideObjectiveBar","oncompletetarget",this.gameObject));
			showCheckListDialog();
	}
	
	/// <summary>
	/// Hides the objective check mark before the dialog slides back down.
	/// </summary>
	public void hideObjectiveBar()
	{
		objectiveCheck.SetActive(false);
		iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y-5,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none ,"time",1.0,"delay",1.0,"oncomplete","showNextObjective","oncompletetarget",this.gameObject));
	}
	
	/// <summary>
	/// The checklist waits 3.5 s, slides up over 1 s, and then hides itself through the oncomplete
	/// callback.
	/// </summary>
	public void showCheckListDialog()
	{
		iTween.MoveTo(checkListDialog,iTween.Hash("y",checkListDialogOldPosition.y+5,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"delay",3.5,"time",1.0,"oncomplete","hideCheckListDialog","oncompletetarget",this.gameObject));
		checkListDialogeShown = true;
	}
	public void hideCheckListDialog()
	{
		checkListDialogeShown = false;
		// After the checklist slides down, hideDetectedObject runs.
		iTween.MoveTo(checkListDialog,iTween.Hash("y",checkListDialogOldPosition.y-5,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none ,"time",1.0,"delay",1.0,"oncomplete","hideDetectedObject","oncompletetarget",this.gameObject));
	}
	private GameObject hitObject;
	/// <summary>
	/// Does nothing when no checkpoint is recorded; hideProgressBar clears the record when a
	/// progress run finishes.
	/// </summary>
	public void hideDetectedObject()
	{
		if(hitObject != null)
			hitObject.SetActive(false);
	}
///////////
///****************Progress bar functions*********************
///	
	
	public void showProgressBar(GameObject hit){
		Debug.Log("showProgressBar");
		if(hitObject == null){//checks if one progress bar is already on than dont make it true
			progressBar.SetActive(true);
			progressBar.GetComponent<Animation>().Play("ShowProgress");
			hitObject = hit;
			Debug.Log ("fab.... ");
		}
	}
	
	public void showObjectiveComplete()
	{
		objectiveCheck.SetActive(true);
		iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y+5,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none ,"time",1.0,"oncomplete","hideObjectiveBar","oncompletetarget",this.gameObject));		
	}
	
	public void showNextObjective()
	{
	}
	
	/// <summary>
	/// Slides the dialog down, then resetObjective restores the default sprite and text.
	/// </summary>
	public void hideNextObjective()
	{
		iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y-5,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none ,"time",1.0 ,"oncomplete","resetObjective","oncompletetarget",this.gameObject));		
	}
	
	public void resetObjective()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ("2D/Dialogs/objective", typeof(Sprite));
		objectiveDialog.transform.GetChild(0).GetComponent<TextMesh>().text = "Current Objective Achieved"; 		
	}
	
	/// <summary>
	/// Dispatches on the recorded checkpoint's tag; each tag matches at most one branch, and the
	/// checkpoint is deactivated so it cannot trigger again. startPosition1 starts the truck's
	/// start animation, endPosition ends through animateTruckForEnd, and endPosition1 or
	/// endPosition2 start the timed end sequence. hitObject must be set, which showProgressBar
	/// does.
	/// </summary>
	public void progressbarFinished(GameObject sender){
		if(hitObject.tag == "startPosition"){
			startPosition = true;
			hitObject.SetActive (false);
			showObjectiveComplete();
		}
		if(hitObject.tag == "startPosition1"){
				Debug.Log("Start Position 1 hit");
			startPosition = true;
			hitObject.SetActive (false);
			truckStartAnimation();
		}
		if(hitObject.tag == "endPosition") {
			Debug.Log("Ending tag hit");
			endPosition = true;
			hitObject.SetActive (false);
			setPrefrences();
			animateTruckForEnd();
		}
		if(hitObject.tag == "endPosition1") {
			Debug.Log("Ending tag 1 hit");
			endPosition = true;
			hitObject.SetActive (false);
			show1UnloadingDialog();
		}
		if(hitObject.tag == "endPosition2") {
			Debug.Log("Ending tag 2 hit");
			endPosition = true;
			hitObject.SetActive (false);
			show2UnloadingDialog();
		}
		if(hitObject.tag == "gasStation"){
			gasStation = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		if(hitObject.tag == "repairShop"){
			repairShop = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		if(hitObject.tag == "sleepingPosition"){
			sleepStation = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		// Clears hitObject so the next checkpoint can start a progress run.
		hideProgressBar();
	}
	
	public void hideProgressBar()
	{
		progressBar.SetActive(false);
		progressBar.GetComponent<Animation>().Stop();
		hitObject = null;
	}
	
	/// <summary>
	/// Reads the saved level number. For example, level 9 gets 240 s and 3 lives, and level 0 gets
	/// 400 s and 1000 lives. Any unlisted number leaves mytime and lifes at their serialized
	/// values.
	/// </summary>
	private void setLevelValues(){
		switch(PlayerPrefs.GetInt("Level")){
			case 0: mytime = 400f;lifes=1000;break;
		case 1: mytime = 130f;lifes=5;break;
		case 2: mytime = 130f;lifes=5;break;
		case 3: mytime = 160f;lifes=5;break;
		case 4: mytime = 160f;lifes=5;break;
		case 5: mytime = 200f;lifes=4;break;
		case 6: mytime = 200f;lifes=4;break;
		case 7: mytime = 210f;lifes=4;break;
		case 8: mytime = 210f;lifes=4;break;
		case 9: mytime = 240f;lifes=3;break;
		case 10: mytime = 240f;lifes=3;break;
		case 11: mytime = 150f;lifes=3;break;
		case 12: mytime = 180f;lifes=3;break;
		case 13: mytime = 180f;lifes=2;break;
		case 14: mytime = 200f;lifes=2;break;
		case 15: mytime = 200f;lifes=2;break;
		}
	}

}
