/*
 * Controls the player character as a state machine of Ready, Fly, Dead and Clear. The state setter
 * runs one-time entry code, and Update runs the per-frame handler for the current state unless
 * play is paused. In Fly, holding touch or space accelerates the bird upward, releasing
 * accelerates it downward, and its height is clamped to between -240 and 192. Pickups grant coins,
 * a magnet or a timed shield; any other trigger kills the bird unless a shield is active or a
 * stage bubble can be spent. On death the play state is set to Over and the body drops to a base
 * height, which WaitForFalling lets callers await.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bird : MonoBehaviour 
{
    #region Properties

    public bool hasMagnet
    {
        get
        {
            // An account-owned magnet counts as always active, and Update does not count the timer
            // down while it is owned.
            return (magnetRemainTime > 0f || Service.account.me.hasMagnet);
        }
    }

    public bool hasShield
    {
        get
        {
            return (shieldRemainTime > 0f);
        }
    }

    public float magnetRemainTime { get; set; }

    public float shieldRemainTime { get; set; }

    public bool doingShow { get; set; }

    public bool doingHide { get; set; }

    BirdState _state;
    public BirdState state
    {
        get
        {
            return _state;
        }
        set
        {
            // Assigning the current state again does nothing, so the entry methods run only on a
            // real change.
            if(state != value)
            {
                _state = value;
                switch(value)
                {
                case BirdState.Ready:
                    BirdStateReady();
                    break;
                case BirdState.Fly:
                    BirdStateFly();
                    break;
                case BirdState.Dead:
                    BirdStateDead();
                    break;
                case BirdState.Clear:
                    BirdStateClear();
                    break;
                }
            }
        }
    }

    public bool isDead
    {
        get
        {
            return (state == BirdState.Dead);
        }
    }

    #endregion

    #region Public methods

    public IEnumerator WaitForFalling()
    {
        // falling is cleared when a dead bird reaches base height, or when the bird enters Ready
        // or Fly.
        while(falling)
            yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(0.5f);
    }

    #endregion

    #region Private methods

    void Awake()
    {
        cat = this.FirstDescendantComponent<tk2dSpriteAnimator>("Cat");
        wing = this.FirstDescendantComponent<tk2dSpriteAnimator>("Wing");
        shieldEffect = this.FirstDescendantComponent<ShieldEffect>("Shield");
        magnetEffect = this.FirstDescendantComponent<MagnetEffect>("MagnetEffect");
        // The looped engine source is destroyed in OnDestroy.
        engineSound = Service.sound.GetEffectLoop("bbo");

        doingShow = false;
        doingHide = false;
    }

    void Start()
    {
        state = BirdState.Ready;
        // This is the visible width in a 512-unit-high view; a 1920x1080 screen gives 1920 * 512 /
        // 1080 ≈ 910.
        width = Screen.width * (512f / Screen.height);

        if(hasMagnet)
        {
            magnetEffect.Show();
        }
    }

    void OnDestroy()
    {
        Destroy(engineSound);
    }

    void Update()
    {
        if(Service.play.isPaused)
            return;
        
        switch(state)
        {
        case BirdState.Ready:
            UpdateReady();
            break;
        case BirdState.Fly:
            UpdateFly();
            break;
        case BirdState.Dead:
            UpdateDead();
            break;
        case BirdState.Clear:
            UpdateClear();
            break;
        }

        // The magnet countdown is skipped while the account owns a magnet, and the effect is
        // hidden once the timer reaches zero.
        if(magnetRemainTime > 0f && !Service.account.me.hasMagnet)
        {
            magnetRemainTime -= Time.deltaTime;
            magnetRemainTime = Mathf.Max(0, magnetRemainTime);

            if(magnetRemainTime <= 0f)
            {
                magnetEffect.Hide();
            }
        }

        if(shieldRemainTime > 0f)
        {
            shieldRemainTime -= Time.deltaTime;
            shieldRemainTime = Mathf.Max(0, shieldRemainTime);

            // The blink starts once when under two seconds remain; the doingBlink check keeps it
            // from restarting on every frame.
            if(shieldRemainTime < 2f && !shieldEffect.doingBlink)
            {
                shieldEffect.Blink();
            }

            if(shieldRemainTime <= 0f)
            {
                shieldEffect.Hide();
            }
        }
    }

    void BirdStateReady()
    {
        // The bird snaps to the off-screen ready position, and UpdateReady then slides it in
        // because doingShow is set.
        transform.localPosition = readyPosition;

        wing.Paused = false;
        wing.Play("WingUp");

        cat.Play("CatRun");

        falling = false;
        cat.transform.localEulerAngles = Vector3.zero;

        doingShow = true;
    }

    void BirdStateFly()
    {
        velocity = 0f;
        wing.Paused = false;

        falling = false;
    }

    void BirdStateDead()
    {
        Service.sound.PlayEffect("punch");

        // Velocity is reset so the death fall starts from rest; falling = true drives UpdateDead.
        velocity = 0f;
        wing.Paused = true;
        cat.Paused = true;
        falling = true;

        StartCoroutine(CameraFade.instance.Flash(0.5f));
        Service.play.state = PlayState.Over;

        shieldEffect.Hide();
        engineSound.Pause();

        Service.sound.PlayEffect("meow");
    }

    void BirdStateClear()
    {
        cat.transform.localEulerAngles = Vector3.zero;
        winPosition = transform.localPosition;
        endingPosition = winPosition;
        // The exit x is half the visible width plus 24, so a 910-unit width gives about 479;
        // UpdateClear glides there from where the bird won.
        endingPosition.x = width * 0.5f + 24f;

        doingHide = true;

        velocity = 0;
        readyProcess = 0;

        engineSound.Pause();
    }

    void OnTriggerEnter(Collider other)
    {
        // Triggers are ignored outside Fly, so a dead or cleared bird collects nothing.
        if(state!=BirdState.Fly)
        {
            return;
        }

        GameObject go = other.gameObject;

        Coin coin = go.GetComponent<Coin>();
        Magnet magnet = go.GetComponent<Magnet>();
        Shield shield = go.GetComponent<Shield>();
        CoinSwitch coinSwitch = go.GetComponent<CoinSwitch>();
        CoinableBlock coinableBlock = go.GetComponent<CoinableBlock>();

        // Pickups are checked in a fixed priority. A coinable block that is not currently a coin
        // falls through to the obstacle branches, as does any object with none of these
        // components.
        if(coin!=null)
        {
            coin.GetCoin();
            Service.sound.PlayEffect("star");
        }
        else if(coinableBlock != null && coinableBlock.isCoin)
        {
            coinableBlock.GetCoin();
            Service.sound.PlayEffect("star");
        }
        else if(coinSwitch!=null)
        {
            coinSwitch.GetCoinSwitch();
            Service.sound.PlayEffect("coin");
        }
        else if (magnet != null)
        {
            magnet.GetMagnet();
            magnetRemainTime = magnet.lifeTime;
            magnetEffect.Show();
            Service.sound.PlayEffect("coin");
        }
        else if (shield != null)
        {
            shield.GetShield();
            shieldRemainTime = shield.lifeTime;
            shieldEffect.Show();
            Service.sound.PlayEffect("coin");
        }
        else if(hasShield)
        {
            // With a shield, an obstacle only marks isInBlock. UpdateFly checks that flag each
            // frame, so the bird dies if the shield expires while it is still inside.
            isInBlock = true;
        }
        else if(!ActiveBubble())
        {
            Vector3 crashPositon = transform.position;
            Vector3 n = other.transform.position - transform.position;
            n.Normalize();
            // The crash effect is placed 15 units from the bird toward the obstacle's centre.
            crashPositon += n * 15;
            MakeCrash(crashPositon);
            state = BirdState.Dead;
        }
    }

    void MakeCrash(Vector3 position)
    {
        var path = "Prefabs/Effect/Crash";
        var item = Service.goPooler.Get<CrashEffect>(path);
        item.transform.position = position;
    }

    void OnTriggerExit()
    {
        // Leaving any one collider clears the flag; OnTriggerStay sets it again on the next
        // physics step if another collider still overlaps.
        isInBlock = false;
    }

    void OnTriggerStay()
    {
        isInBlock = true;
    }

    void UpdateReady()
    {
        float duration = 1f;

        readyProcess += Time.deltaTime;
        // readyProcess wraps every second, giving a one-second bob cycle.
        readyProcess %= duration;

        Vector3 position = startingPosition;

        if(doingShow)
        {
            showingTime += Time.deltaTime;

            float process = showingTime / 0.5f;
            process = Mathf.Min(1, process);
            // The bird slides from -216 to -110 over 0.5 s, then hovers at startingPosition with a
            // ±10-unit bob.
            position = Vector3.Lerp(readyPosition, startingPosition, process);

            if(process >= 1)
            {
                doingShow = false;
            }
        }

        position.y += SinWave(readyProcess / duration, 10);
        transform.localPosition = position;
    }

    bool ActiveBubble()
    {
        // One stage bubble is spent for a three-second shield and a camera shake. When none remain
        // it returns false, and the caller kills the bird.
        if(Service.stage.reaminBubbleCount > 0)
        {
            Service.stage.reaminBubbleCount --;

            shieldRemainTime = 3f;
            shieldEffect.Show();

            PlayCamera playCamera = Camera.main.GetComponent<PlayCamera>();
            playCamera.Vibration(3, 0.5f, 5f);
            
            return true;
        }

        return false;
    }

    void UpdateFly()
    {
        if(isInBlock && !hasShield)
        {
            if(!ActiveBubble())
            {
                state = BirdState.Dead;
                MakeCrash(transform.position);
            }

            return;
        }

        // Hitting the top or bottom bound reverses and halves velocity, so -200 becomes 100 and a
        // shielded bird bounces off the edge.
        if(transform.localPosition.y >= 192 || transform.localPosition.y <= -240)
        {
            velocity = -velocity;
            velocity *= 0.5f;

            if(!hasShield && !ActiveBubble())
            {
                state = BirdState.Dead;
                MakeCrash(transform.position);
                return;
            }
        }

        // Holding left Control freezes time, and releasing it restores normal speed.
        if(Input.GetKeyDown(KeyCode.LeftControl))
            Time.timeScale = 0f;
        if(Input.GetKeyUp(KeyCode.LeftControl))
            Time.timeScale = 1f;

        // move and wing
        bool isGoingUp = false;

        if(GameObjectExtensions.HasTouch(this) || Input.GetButton("space"))
        {
            // Velocity changes by 300 units/s every second in either direction, so holding for
            // half a second from rest reaches 150 units/s.
            velocity += gravity * Time.deltaTime;
            isGoingUp = true;
        }
        else
        {
            velocity -= gravity * Time.deltaTime;
            isGoingUp = false;
        }

        // Animations and the engine sound switch only when the direction changes, not on every
        // frame; the engine plays only when effects are enabled.
        if(isGoingUp != goingUp)
        {
            goingUp = isGoingUp;

            if(isGoingUp)
            {
                wing.Play("WingUp");
                cat.Play("CatRun");
                cat.transform.localEulerAngles = new Vector3(0, 0, 15);

                if(Service.setting.values.useFx)
                {
                    engineSound.Play();
                }
            }
            else
            {
                wing.Play("WingDown");
                cat.Play("CatFly");
                cat.transform.localEulerAngles = Vector3.zero;
                
                engineSound.Pause();
            }
        }

        // falling
        if(falling)
        {
            // The tilt is proportional to downward speed: velocity -150 gives -45 degrees, capped
            // at -90, and upward velocity gives 0.
            float z = velocity * 0.3f;
            z = Mathf.Min(0, z);
            z = Mathf.Max(-90, z);

            cat.transform.localEulerAngles = new Vector3(0, 0, z);
        }
        
        Vector3 position = transform.localPosition;
        position.y += velocity * Time.deltaTime;
        // Clamping matches the bound check above, so the bird rests on the bound until velocity
        // turns away.
        position.y = Mathf.Max(-240, position.y);
        position.y = Mathf.Min(192, position.y);
        transform.localPosition = position;
    }

    void UpdateDead()
    {
        // A dead bird falls at twice the normal gravity.
        velocity -= gravity * Time.deltaTime * 2;

        // Once the bird is at or below base height (-148), it stops moving and WaitForFalling can
        // finish.
        if(transform.localPosition.y <= basePosition.y)
        {
            falling = false;
        }

        if(falling)
        {
            float z = cat.transform.localEulerAngles.z;
            z -= Time.deltaTime * 180;
            z = Mathf.Max(z, -90);
            cat.transform.localEulerAngles = new Vector3(0, 0, z);
            
            Vector3 position = transform.localPosition;
            position.y += velocity * Time.deltaTime;
            transform.localPosition = position;
        }
    }

    void UpdateClear()
    {
        if(doingHide)
        {
            float duration = 1f;

            readyProcess += Time.deltaTime;
            readyProcess %= duration;

            hidingTime += Time.deltaTime;
            
            // The glide to the exit takes 3 s with the same bob as Ready; after it ends the bird
            // stays where it stopped.
            float process = hidingTime / 3f;
            process = Mathf.Min(1, process);
            Vector3 position = Vector3.Lerp(winPosition, endingPosition, process);

            position.y += SinWave(readyProcess / duration, 10);
            transform.localPosition = position;

            if(process >= 1)
            {
                doingHide = false;
            }
        }
    }

    float SinWave(float process, float amplitude)
    {
        // One full sine cycle over process 0 to 1: 0.25 gives +amplitude and 0.75 gives
        // -amplitude.
        float w = Mathf.Sin(2 * Mathf.PI * process);
        return w * amplitude;
    }
    #endregion

    #region Private fields


    /// <summary>
    /// readyPosition is the off-screen entry point, startingPosition is the hover point before
    /// flight, and basePosition.y is the floor for a dead bird's fall.
    /// </summary>
    Vector3 readyPosition = new Vector3(-216, 0, 0);
    Vector3 startingPosition = new Vector3(-110, 0, 0);
    Vector3 basePosition = new Vector3(-110, -148, 0);
    Vector3 winPosition = Vector3.zero;
    Vector3 endingPosition = new Vector3(216, 0, 0);

    tk2dSpriteAnimator cat;
    tk2dSpriteAnimator wing;
    ShieldEffect shieldEffect;
    MagnetEffect magnetEffect;
    AudioSource engineSound;

    float readyProcess = 0;
    float velocity = 0;

    float showingTime = 0;
    float hidingTime = 0;

    float width = 0;

    /// <summary>
    /// The same rate is used for rising and falling; UpdateDead doubles it.
    /// </summary>
    float gravity = 300f;

    bool goingUp = false;

    bool falling = false;

    // block
    bool isInBlock = false;

    #endregion
}
