/*
 * Boots the game. Awake sets up the controller without the media button, caps the frame rate at
 * 60, and fades in. Start then initialises each service in turn, waiting for each to finish,
 * before setting up ads and marking Service.ready. It starts background music unless it is already
 * playing, plays the "Scenario" intro, and after two seconds loads the stage scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingSceneController : SceneControllerBase
{
    void Awake()
    {
        InitController(useMediaButton: false);

        Application.targetFrameRate = 60;

        StartCoroutine(CameraFade.instance.FadeIn());
    }
    
    IEnumerator Start()
    {
        // Each yield waits for that service's initialisation to complete before the next begins.
        yield return StartCoroutine(Service.stringBundle.Initialize());
        yield return StartCoroutine(Service.account.Initialize());
        yield return StartCoroutine(Service.stage.Initialize());
        yield return StartCoroutine(Service.mission.Initialize());
        yield return StartCoroutine(Service.native.Initialize());
        yield return StartCoroutine(Service.setting.Initialize());
        yield return StartCoroutine(Service.shop.Initialize());
        yield return StartCoroutine(Service.noti.Initialize());

        GoogleMobileAd.Init();
        GoogleMobileAd.AddKeyword("game");

        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

        Service.ready = true;

        // The check keeps music that is already playing from restarting.
        if(!Service.sound.isBgmPlaying)
        {
            Service.sound.PlayBGM();
        }

        DeffRoot root = this.FirstDescendantComponent<DeffRoot>("Scenario");
        root.Play();

        yield return new WaitForSeconds(1.5f);

        Service.sound.PlayEffect("upward");

        yield return new WaitForSeconds(0.5f);
        
        // The load is yielded, so Start finishes only once the stage loading coroutine completes.
        yield return StartCoroutine(LoadLevel(Scene.Stage));
    }
}
