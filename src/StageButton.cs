/*
 * Configures one stage node on the map and handles a tap on it. Start unlocks the node when
 * stageNo is at most one past the last cleared stage, makes every tenth stage a boss, and picks
 * the sprites and star rating from those flags. A tap on a locked node shakes the camera; on an
 * unlocked one it spends one AP, then plays the heart effect and sounds before setting up the
 * stage service and loading the Play scene.
 */
using UnityEngine;
using System.Collections;

public class StageButton : MonoBehaviour {
	public int stageNo = 1;
	public bool isLocked{ get; internal set; }
	public bool isBossStage{ get; internal set; }

	tk2dTextMesh textNo;
	tk2dSprite stageIcon;
	tk2dSprite star;
	tk2dButton button;

	IEnumerator Start()
	{
		textNo = this.FirstDescendantComponent<tk2dTextMesh>("TextNo");
		stageIcon = this.FirstDescendantComponent<tk2dSprite>("StageIcon");
		button = this.FirstDescendantComponent<tk2dButton>("StageIcon");
		star = this.FirstDescendantComponent<tk2dSprite>("Star");
		isLocked = true;
		isBossStage = false;

		int lastClearStage = 0;
		// Until the services are ready lastClearStage stays 0, so only stage 1 is unlocked.
		if(Service.ready)
			lastClearStage = Service.account.me.lastClearStage;

		if(stageNo <= lastClearStage + 1)
			isLocked = false;
		if(stageNo % 10 == 0)
			isBossStage = true;

		string postfix = "";
		if(isBossStage)
		{
			postfix += "_boss";
		}
		if(isLocked)
		{
			postfix += "_lock";
		}
		else
		{
			postfix += "_unlock";
		}
		// For example stage 20 locked gives "stage_boss_lock" and stage 3 unlocked gives
		// "stage_unlock".
		string spriteName = "stage" + postfix;

		textNo.text = stageNo.ToString();
		stageIcon.SetSprite(spriteName);

		StageClearHistory history = Service.stage.GetHistory(stageNo);
		if(!isLocked && history.star > 0)
		{
			star.gameObject.SetActive(true);
			star.SetSprite("star" + history.star.ToString());
		}

		yield return new WaitForEndOfFrame();

		// All three button states get the same sprite, so pressing doesn't change the icon.
		button.buttonDownSprite = spriteName;
		button.buttonUpSprite = spriteName;
		button.buttonPressedSprite = spriteName;
		button.UpdateSpriteIds();
	}

	void OnClick()
	{
		if(Service.stage.doingEnter)
			return;

		if(isLocked)
		{
			PlayCamera cam = Camera.main.GetComponent<PlayCamera>();
			cam.Vibration(3, 0.5f, 7.0f);
			Service.sound.PlayEffect("ding");
			return;
		}

		if(Service.account.ReduceAp())
		{
			StartCoroutine(GoToStage());
		}
		else
		{
			string alert = Service.stringBundle.Get("alert.no.heart");
			StartCoroutine( Service.sceneController.ShowAlertBox(alert, AlertBoxType.Ok, null) );
		}
	}

	IEnumerator GoToStage()
	{
		// doingEnter is checked by OnClick and by the endless button, blocking a second entry
		// during the 1.35 second sequence.
		Service.stage.doingEnter = true;
		
		string path = "Prefabs/Effect/HeartEffectTk2d";
		
		HeartEffect effect = Service.goPooler.Get<HeartEffect>(path, this.gameObject);
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = Vector3.one;
		Service.sound.PlayEffect("heart");
		
		StartCoroutine(effect.Display());
		yield return new WaitForSeconds(0.75f);
		
		Service.sound.PlayEffect("dadot");
		yield return new WaitForSeconds(0.6f);
		
		Service.sound.PlayEffect("dada");
		
		Service.stage.endlessMode = false;
		Service.stage.StartNewStage();
		Service.stage.currentStageNo = stageNo;
		
		StartCoroutine( Service.sceneController.LoadLevel(Scene.Play) );
	}
}
