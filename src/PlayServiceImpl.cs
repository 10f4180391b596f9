/*
 * Runs one play session in the scene. Assigning `state` starts the matching coroutine for Ready,
 * Play, Over or Clear, with separate versions for endless mode. `Update` moves from Ready to Play
 * on a touch or Space, advances `currentRun` by `speed` each scaled second, and switches to Clear
 * once the map's total length is reached. The Over and Clear coroutines sync results with
 * `Service.stage`, then `DisplayResultPanel` reports missions, shows each reward and opens the
 * result panel. In endless mode a clear banks coins and distance into `Service.stage` and reloads
 * the Play scene, so progress carries across maps.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Model;

public class PlayServiceImpl : SceneControllerBase, PlayService 
{
	// Property-----------------------------------------------
	public float		speed			{get; internal set;}
	public float		currentRun		{get; internal set;}
	/// <summary>
	/// Adds the distance banked from earlier endless maps to this map's run. Both endless end
	/// coroutines add `currentRun` into `endlessDistance` and then zero it, so the total is not
	/// counted twice.
	/// </summary>
	public float		totalRun		{get{return Service.stage.endlessDistance + currentRun;}}
	/// <summary>
	/// The coin count is held only in encrypted form in `_coin`, and every read decrypts it;
	/// `bonusCoin` and `star` work the same way.
	/// </summary>
	public int			coin
	{ 
		get{return Decrypt(_coin);} 
		set{_coin = Encrypt(value);} 
	}
	/// <summary>
	/// Initialised from `value0Int` rather than a literal, so the stored field always holds a value
	/// produced through `Phantom`.
	/// </summary>
	private int			_coin			= value0Int;

	public int			bonusCoin		
	{ 
		get{return Decrypt(_bonusCoin);} 
		set{_bonusCoin = Encrypt(value);} 
	}
	private int			_bonusCoin		= value0Int;
	public int			star			
	{ 
		get{return Decrypt(_star);} 
		set{_star = Encrypt(value);} 
	}
	private int			_star			= value0Int;
	public bool			isNewRecordGame {get;set;}
	/// <summary>
	/// Score is distance divided by 32 plus coins, scaled by the shop's percentage distance bonus.
	/// For example, totalRun 3200, coin 50 and bonus 10 give (100 + 50) × 1.1 = 165.
	/// </summary>
	public int			score
	{
		get{
			float distanceBonus			= 1f + Service.shop.currentDistanceBonus.bonus / 100f;
			float score2				= (totalRun / 32f + coin) * distanceBonus;
			return Mathf.RoundToInt(score2);
		}
	}
	public Bird			bird			{get ; internal set ;}
	public bool			isPaused		{get ; internal set ;}
	public Texture2D	picture			{get ; internal set ;}
	public PlayState	state
	{
		get{return _state;}
		// Setting the same state again returns early, so each transition starts its coroutine
		// once. The endless or campaign set is chosen by the mode at the moment of assignment.
		set{
			if (_state == value){
				return;
			}
			_state						= value				;
			if (Service.stage.endlessMode){
				switch(value){
				case PlayState.Ready:	StartCoroutine(PlayStateReadyEndless());	break;
				case PlayState.Play:	StartCoroutine(PlayStatePlayEndless());		break;
				case PlayState.Over:	StartCoroutine(PlayStateOverEndless());		break;
				case PlayState.Clear:	StartCoroutine(PlayStateClearEndless());	break;
				}
			}
			else{
				switch(value){
				case PlayState.Ready:	StartCoroutine(PlayStateReady());			break;
				case PlayState.Play:	StartCoroutine(PlayStatePlay());			break;
				case PlayState.Over:	StartCoroutine(PlayStateOver());			break;
				case PlayState.Clear:	StartCoroutine(PlayStateClear());			break;
				}
			}
			// The pause button is visible only while playing; it reads `state`, which was already
			// updated above.
			pauseButton.SetActive(state == PlayState.Play);
		}
	}

	// Field-------------------------------------------------
	private PlayState			_state;
	/// <summary>
	/// Units of `currentRun` gained per scaled second. It is restored on each Ready, because Clear
	/// and Over change `speed`.
	/// </summary>
	private float				defaultSpeed			= 100f			;
	private GameObject			readyPanel				;
	private GameObject			backPanel				;
	private GameObject			playPanel				;
	private GameObject			pausePanel				;
	private GameObject			pauseButton				;
	private EndlessReadyPanel	endlessReadyPanel		;
	private CoinScore			coinScore				;
	private DistanceScore		distanceScore			;
	private BubbleCount			bubbleCount				;
	private PlayCamera			playCamera				;
	private ResultPanel			resultPanel				;
	private RunProgress			runProgress				;
	/// <summary>
	/// Earliest real time at which Escape is acted on again.
	/// </summary>
	private float				nextBackKeyTime			;
	private bool				adClosed				;
	/// <summary>
	/// Scaled time speed saved on pause and restored on resume, so an endless game speed other than
	/// 1 survives a pause.
	/// </summary>
	private float				oldTimeScale = 1f		;
	
	// Instance--------------------------------
	public static			PlayService		instance		= null		;
	
	// Phantom---------------------------------
	private float			Encrypt(float data) {return phantom.Encrypt(data);}
	private float			Decrypt(float data) {return phantom.Decrypt(data);}
	private int				Encrypt(int data){return phantom.Encrypt(data);}
	private int				Decrypt(int data){return phantom.Decrypt(data);}
	private long			Encrypt(long data) {return phantom.Encrypt(data);}
	private long			Decrypt(long data) {return phantom.Decrypt(data);}
	private Phantom phantom = new Phantom("Play");
	private static float value0 = Phantom.encryptValue0;
	private static float value1 = Phantom.encryptValue1;
	private static int value0Int = Phantom.encryptValue0Int;
	private static int value1Int = Phantom.encryptValue1Int;

	/// <summary>
	/// Finds the panels and components by child name. In endless mode it restores the coins carried
	/// over from the previous map of the run.
	/// </summary>
	private void Awake ()
	{
		InitController(		regSoundBGM:true		);

		Service.stage.doingEnter		= false				;
		instance						= this				;
		speed							= defaultSpeed		;
		readyPanel						= this.FirstDescendant(		"ReadyPanel"				);
		backPanel						= this.FirstDescendant(		"BackPanel"					);
		playPanel						= this.FirstDescendant(		"PlayPanel"					);
		pausePanel						= this.FirstDescendant(		"PausePanel"				);
		pauseButton						= this.FirstDescendant(		"PauseButton"				);
		bird							= this.FirstDescendantComponent<Bird>(			"Bird"				);
		coinScore						= this.FirstDescendantComponent<CoinScore>(		"CoinScore"			);
		distanceScore					= this.FirstDescendantComponent<DistanceScore>(	"DistanceScore"		);
		bubbleCount						= this.FirstDescendantComponent<BubbleCount>(	"BubbleCount"		);
		resultPanel						= this.FirstDescendantComponent<ResultPanel>(	"ResultPanel"		);
		runProgress						= this.FirstDescendantComponent<RunProgress>(	"RunProgress"		);
		endlessReadyPanel				= this.FirstDescendantComponent<EndlessReadyPanel>(	"EndlessReadyPanel"			);
		playCamera						= Camera.main.GetComponent<PlayCamera>();
		star							= 0					;
		bonusCoin						= 0					;
		isNewRecordGame					= false				;
		isPaused						= false				;
		picture							= null				;
		if (Service.stage.endlessMode){
			coin						= Service.stage.endlessCoin;
		}
	}

	private void Start ()
	{
		if (Service.stage.endlessMode){
			// Endless mode spawns a random list of maps and sets time speed from a percentage; for
			// example, an `endlessGameSpeed` of 150 gives a timeScale of 1.5. Campaign resets the
			// time speed to 1.
			List<int> mapNos			= Service.stage.RandomEndlessStages();
			Service.ob.Emit(mapNos);
			Time.timeScale				= Service.stage.endlessGameSpeed / 100f;
		}
		else{
			Service.ob.Emit();

			Time.timeScale				= 1f;
		}
		// Entering Ready comes last, after `Awake` has found the panels that the Ready coroutines
		// use.
		state							= PlayState.Ready	;
	}

	void OnDestroy()
	{
		instance						= null				;
	}

	void OnInterstisialsLoaded()
	{
		GoogleMobileAd.ShowInterstitialAd ();
	}
	void OnInterstitialFailedLoading(){
		adClosed						= true				;
	}
	void OnInterstisialsOpen()
	{
	}
	void OnInterstisialsClosed()
	{
		adClosed						= true				;
	}

	/// <summary>
	/// True only in Ready, on a touch or a Space press, once the bird's show has finished and the
	/// endless ready panel is hidden.
	/// </summary>
	bool CanPlay()
	{
		if (state != PlayState.Ready){
			return false;
		}
		if (!this.HasOneTouch() && !Input.GetKeyDown(KeyCode.Space)){
			return false;
		}
		if (bird.doingShow){
			return false;
		}
		if (endlessReadyPanel.gameObject.activeSelf){
			return false;
		}
		return true;
	}
	
	private void Update ()
	{
		if (CanPlay()){
			state						= PlayState.Play	;
		}

		if (Input.GetKey(KeyCode.Escape)){
			// Uses real time, so the 0.3 s debounce still works while pause has nearly stopped
			// scaled time. Without it, a held key would toggle pause every frame.
			if (Time.realtimeSinceStartup > nextBackKeyTime){
				if (isPaused)
				{
					OnClickResume();
				}
				else{
					OnClickPause();
				}
				nextBackKeyTime		= Time.realtimeSinceStartup + 0.3f;
			}
		}

		// While paused, no distance accrues. `CanPlay` above already required Ready, and pause is
		// only allowed in Play.
		if (isPaused)	
			return;

		if (state == PlayState.Play && Service.ob.hasActiveMap)
		{
			// For example, speed 100 over a 0.02 s frame adds 2 units. Reaching `totalLength`
			// triggers Clear once, because the setter ignores a repeat assignment.
			currentRun				+= Time.deltaTime * speed		;
			if (currentRun >= Service.ob.totalLength)
			{
				state				= PlayState.Clear				;
			}
		}
	}

	// PlayState---------------------------------------
	IEnumerator PlayStateReady()
	{
		readyPanel.SetActive(true);
		playPanel.SetActive(false);
		backPanel.SetActive(true);
		bird.state = BirdState.Ready;
		speed						= defaultSpeed			;
		yield break;
	}

	IEnumerator PlayStateReadyEndless()
	{
		endlessReadyPanel.Display();
		playPanel.SetActive(true);
		coinScore.Display();
		distanceScore.Display();
		bubbleCount.Display();
		speed							= defaultSpeed			;
		runProgress.Show();
		bird.state						= BirdState.Ready;
		// The endless ready panel hides itself after 2 s. Until then, `CanPlay` keeps the game
		// from starting.
		yield return new WaitForSeconds(2f);
		endlessReadyPanel.Hide();
	}

	IEnumerator PlayStatePlay()
	{
		readyPanel.SetActive(false);
		playPanel.SetActive(true);
		backPanel.SetActive(false);
		bird.state = BirdState.Fly;
		Service.ob.RunMap();
		coinScore.Display();
		distanceScore.Display();
		bubbleCount.Display();
		runProgress.Show();
		yield break;
	}

	/// <summary>
	/// Score widgets are not shown again here, because `PlayStateReadyEndless` already displayed
	/// them.
	/// </summary>
	IEnumerator PlayStatePlayEndless()
	{
		playPanel.SetActive(true);
		bird.state						= BirdState.Fly;
		Service.ob.RunMap();
		runProgress.Show();
		yield break;
	}	
	
	/// <summary>
	/// Stops movement, shakes the camera and captures the screen before the bird falls. It then
	/// syncs a failed stage with 0 stars before showing results.
	/// </summary>
	IEnumerator PlayStateOver()
	{
		speed			= 0f;
		playCamera.Vibration(3, 0.5f, 10f);
		picture = this.CamToTexture ();
		
		yield return StartCoroutine( bird.WaitForFalling() );
		readyPanel.SetActive(false);
		backPanel.SetActive(true);
		// Compared before the sync call, against the account's best score as it stands at this
		// point.
		isNewRecordGame				= (Service.account.me.bestScore < score);
		yield return StartCoroutine( Service.stage.SyncClearStage(		false			, 0				)	);
		yield return new WaitForEndOfFrame();
		StartCoroutine( DisplayResultPanel() );
	}

	IEnumerator PlayStateOverEndless()
	{
		speed						= 0f;
		playCamera.Vibration(3, 0.5f, 10f);
		yield return StartCoroutine( bird.WaitForFalling() );
		playPanel.SetActive(false);
		backPanel.SetActive(true);
		// Banks the coins and distance so `totalRun` and the next `Awake` continue from them.
		Service.stage.endlessCoin	= coin			;
		Service.stage.endlessDistance += currentRun	;
		currentRun					= 0f			;
		isNewRecordGame				= (Service.account.me.bestScore < score);
		yield return StartCoroutine( Service.stage.SyncClearEndlessStage()				);
		yield return new WaitForEndOfFrame();
		StartCoroutine( DisplayResultPanel() );

	}

	/// <summary>
	/// True only when playing the last stage and the account's `lastClearStage` is not yet that
	/// stage. `PlayStateClear` captures this at its start, before any sync call.
	/// </summary>
	bool IsAllClear()
	{
		int current					= Service.stage.currentStageNo;
		int last					= Service.stage.lastStageNo;
		if (current == last && Service.account.me.lastClearStage != last){
			return true;
		}
		return false;
	}

	IEnumerator PlayStateClear()
	{
		bird.state					= BirdState.Clear;

		int stageNo					= Service.stage.currentStageNo;
		bool allClear				= IsAllClear();

		// The bird speeds off at four times the current speed, and it stops 2 s after the result
		// panel starts.
		speed						= speed * 4f;
		// Stars come from coins collected against the map's total. With totalCoin 30, coin 30
		// gives 3 stars, coin 20 gives 2 (20 ≥ 19.8) and coin 10 gives 1.
		star						= 1;
		if (coin >= Service.ob.totalCoin)
		{
			 star					= 3;
		}
		else if (coin >= Service.ob.totalCoin * 0.66f)
		{
			 star					= 2;
		}
		if (stageNo % 10 == 5)		// Every 5's stage is 3 star stage
		{
			star					= 3;
		}
		// Carries the bonus coin amount out of the `ReqBonusCoin` coroutine.
		OutResult<int> result		= new OutResult<int>()		;
		yield return StartCoroutine( Service.stage.ReqBonusCoin(	star , result)		);
		bonusCoin					= result.value;
		isNewRecordGame				= (Service.account.me.bestScore < score);
		yield return StartCoroutine( Service.stage.SyncClearStage(	true , star)		);
		Service.sound.PlayEffectAndMuteBGM("win")							;
		int lastStageNo				= Service.stage.lastStageNo			;
		if (allClear){
			this.FirstDescendant("AllClearPanel").SetActive(true)				;
			yield return new WaitForSeconds(3f)								;
			picture = this.CamToTexture()										;
			yield return new WaitForSeconds(3f)								;
			yield return StartCoroutine( Service.shop.ReqAllClearCoin() )	;
			string format				= Service.stringBundle.Get("stage.all.clear.reward"	);
			// "#,#0" groups thousands, so 12345 is shown as "12,345".
			string desc					= string.Format(format, Service.shop.allClearCoin.ToString("#,#0"));
			yield return StartCoroutine( ShowAlertBox(	desc 			, AlertBoxType.Ok)	);
			yield return new WaitForSeconds(0.5f)							;
		}
		else{
			this.FirstDescendant("WinPanel").SetActive(true)						;
			yield return new WaitForSeconds(2.5f)							;
		}
		// Not awaited: the result sequence runs while the 2 s wait below keeps the bird moving.
		StartCoroutine(DisplayResultPanel())								;
		yield return new WaitForSeconds(2f);
		speed						= 0;
	}

	/// <summary>
	/// Banks coins and distance, then reloads the Play scene after 1.5 s, so `Awake` and `Start`
	/// run again with new random maps. No result panel is shown on an endless clear.
	/// </summary>
	IEnumerator PlayStateClearEndless()
	{
		bird.state					= BirdState.Clear;

		Service.stage.endlessCoin	= coin			;
		Service.stage.endlessDistance += currentRun	;
		currentRun					= 0f			;

		speed						= speed * 8f	;
		this.FirstDescendant("WinPanel").SetActive(true)	;
		yield return new WaitForSeconds(1.5f)					;
		StartCoroutine(LoadLevel(	Scene.Play)			);
	}

	/// <summary>
	/// Reports the run to missions, then shows one alert and one coin shower per newly cleared
	/// mission. Hidden achievements are revealed before being unlocked. It syncs missions before
	/// opening the result panel.
	/// </summary>
	IEnumerator DisplayResultPanel()
	{
		// report now
		if (Service.stage.endlessMode){
			Service.mission.ReportEndless(score);
		}else{
			Service.mission.ReportCampaign(state == PlayState.Clear, Service.stage.currentStageNo);
		}
		List<Model.Mission> missions = Service.mission.GetClearedMissions();
		foreach(var mission in missions){
			string format					= Service.stringBundle.Get("mission.done.message");
			string title					= Service.stringBundle.Get(	"mission." + mission.index + ".title");
			string desc						= string.Format(format, title,  mission.reward.ToString("#,#0"));
			yield return StartCoroutine(	ShowAlertBox(desc, AlertBoxType.Ok)	);
			yield return StartCoroutine(ShowDropCoinEffect());
			if (mission.hidden){
				Service.native.RevealAchievementById(mission.id);
			}
			Service.native.UnlockAchievementById(mission.id);
		}
		yield return StartCoroutine(Service.mission.Sync());
		runProgress.Hide();
		resultPanel.Display();
	}

	/// <summary>
	/// Returns a point `range` units from the origin at a random whole-degree angle from -180 to
	/// 179. The factor converts degrees to radians.
	/// </summary>
	Vector3 RandomPosition(float range)
	{
		Vector3 pos = new Vector3(0, range, 0);
		pos = pos.RotateZ(0.017453292f* UnityEngine.Random.Range(-180, 180));
		return pos;
	}

	/// <summary>
	/// Drops 10 coins at once, then 10 more at 0.05 s intervals, about 0.5 scaled seconds in all.
	/// </summary>
	IEnumerator ShowDropCoinEffect()
	{
		const string										path			= "Effect/DropCoin"		;
		Transform	parent				= this.FirstDescendantComponent<Transform>("Camera");
		Service.sound.PlayEffect("star");
		for (int i=0; i<10; i++)
		{
			DropCoinEffect dropCoin		= this.InstantiateUI<DropCoinEffect>(path, parent);
			dropCoin.transform.localPosition = RandomPosition(20);

		}
		for (int i=0; i<10; i++)
		{
			DropCoinEffect dropCoin		= this.InstantiateUI<DropCoinEffect>(path, parent);
			dropCoin.transform.localPosition = RandomPosition(20);

			Service.sound.PlayEffect("star");
			yield return new WaitForSeconds(0.05f);
		}
	} 

	void OnClickStage()
	{
		Time.timeScale = 1.0f;
		StartCoroutine(LoadLevel(Scene.Stage))				;
	}

	/// <summary>
	/// Acts only during Play and when not already paused.
	/// </summary>
	void OnClickPause()
	{
		if (state != PlayState.Play)
			return;
		if (isPaused)
			return;
		oldTimeScale = Time.timeScale;
		// Scaled time is set near zero rather than to zero.
		Time.timeScale					= 0.000001f;
		pausePanel.SetActive(			true );
		isPaused						= true;
		pauseButton.SetActive(false);
		Service.sound.PlayEffect("button");
	}
	
	void OnClickResume()
	{
		pausePanel.SetActive(false );
		pauseButton.SetActive(true);
		isPaused						= false;
		Time.timeScale					= oldTimeScale;
		Service.sound.PlayEffect("button");
	}

	/// <summary>
	/// Pauses the game when the application is paused mid-play, unless it is already paused.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
        if ((pause) && (!isPaused))
		{
			OnClickPause();
		}		
	}
}
