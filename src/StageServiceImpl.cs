/*
 * Holds stage progress and endless-mode state for the game and pushes results to the account
 * service. Per-stage clear histories live in a dictionary, loaded from an encrypted file on
 * Initialize and rewritten on each SyncClearStage. Numeric run state is stored through the Phantom
 * Encrypt/Decrypt pair and decoded on every read. Endless runs follow this order: StartNewStage
 * resets counters, then each RandomEndlessStages call builds the next stage list and advances
 * `endlessIteration`, which also raises `endlessGameSpeed`.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using LitJson;

public class StageServiceImpl : Singleton<StageServiceImpl>, StageService
{
    /// <summary>
    /// Keyed by stage number; a stage is absent until it is first won.
    /// </summary>
    private Dictionary<int, StageClearHistory> histories = new Dictionary<int, StageClearHistory>();
    private Logger logger = new Logger("StageService", false);
	private Phantom phantom = new Phantom("Stage");


    // Phantom properties.
    static float value0 = Phantom.encryptValue0;
    static float value1 = Phantom.encryptValue1;
    static int value0Int = Phantom.encryptValue0Int;
    static int value1Int = Phantom.encryptValue1Int;
    /// <summary>
    /// Every backing field holds the encoded form; reads and writes must go through the property,
    /// never the raw field.
    /// </summary>
    private int _currentStageNo = value0Int;
    public int currentStageNo {
        get { return Decrypt(_currentStageNo); }
        set { _currentStageNo = Encrypt(value);}
    }
    private int _reaminBubbleCount = value0Int;
    public int reaminBubbleCount {
        get { return Decrypt(_reaminBubbleCount); }
        set { _reaminBubbleCount = Encrypt(value);}
    }

    private int _endlessCoin = value0Int;
    public int endlessCoin {
        get { return Decrypt(_endlessCoin); }
        set { _endlessCoin = Encrypt(value);}
    }
    private float _endlessDistance = value0;
    public float endlessDistance {
        get { return Decrypt(_endlessDistance); }
        set { _endlessDistance = Encrypt(value);}
    }
    private int _endlessIteration = value0Int;
    public int endlessIteration {
        get { return Decrypt(_endlessIteration); }
        internal set { _endlessIteration = Encrypt(value);}
    }
    private int _previousRecord = value0Int;
    public int previousRecord {
        get { return Decrypt(_previousRecord); }
        internal set { _previousRecord = Encrypt(value);}
    }

    public int lastStageNo { get { return 80; } }
    public bool doingEnter { get; set; }
    public int endlessEnteranceStage { get { return 10; } }
    public bool endlessMode { get; set; }

    /// <summary>
    /// Iteration 1 gives 100 and each step adds 5 up to 145 at iteration 10. Iteration 0 and
    /// anything above 10 fall to the default of 150.
    /// </summary>
    public int endlessGameSpeed {
        get {
            switch (endlessIteration) {
                case 1: return 100;
                case 2: return 105;
                case 3: return 110;
                case 4: return 115;
                case 5: return 120;
                case 6: return 125;
                case 7: return 130;
                case 8: return 135;
                case 9: return 140;
                case 10: return 145;
                default: return 150;
            }
        }
    }

    public IEnumerator Initialize()
    {
        currentStageNo = 0;
        endlessMode = false;
        reaminBubbleCount = 0;
        doingEnter = false;

        Load();
        yield break;
    }

    /// <summary>
    /// Only a win updates the history star, `lastClearStage` and `playCount`. Best distance and
    /// best score are raised either way, and the history file is saved before the score submission
    /// and the account sync.
    /// </summary>
    public IEnumerator SyncClearStage(bool win, int star)
    {
        var distance = Mathf.FloorToInt(Service.play.totalRun);

        Service.account.me.lastPlayStage = currentStageNo;

        if (win)
        {
            var history = GetHistory(currentStageNo);
            // Keeps the best star count, so replaying with fewer stars never lowers it.
            history.star = Mathf.Max(history.star, star);
            histories[currentStageNo] = history;

            var lastClearStage = Mathf.Max(Service.account.me.lastClearStage, currentStageNo);
            ++Service.account.me.playCount;
            Service.account.me.lastClearStage = lastClearStage;
        }

        Service.account.me.bestRun = Mathf.Max(Service.account.me.bestRun, distance);
        Service.account.me.bestScore = Mathf.Max(Service.account.me.bestScore, Service.play.score);

        Save();

        Service.native.SumitScore(Service.account.me.bestScore);
        yield return Service.Run(Service.account.SyncAccount());
    }

    public IEnumerator SyncClearEndlessStage()
    {
        var distance = Mathf.FloorToInt(Service.play.totalRun);

        ++Service.account.me.playCount;
        Service.account.me.coin += endlessCoin;
        Service.account.me.bestRun = Mathf.Max(Service.account.me.bestRun, distance);
        Service.account.me.bestScore = Mathf.Max(Service.account.me.bestScore, Service.play.score);

        Service.native.SumitScore(Service.account.me.bestScore);
        yield return Service.Run(Service.account.SyncAccount());
    }

    public IEnumerator ReqBonusCoin(int star, Model.OutResult<int> result)
    {
        // For stage 20 the base is (30 + 10) × 0.9–1.1, i.e. 36–44. With a base of 40, three stars
        // give 40 coins and two stars give round(26.67) = 27.
        float bonusCoinBase = (30f + currentStageNo * 0.5f) * UnityEngine.Random.Range(0.9f, 1.1f);
        int bonusCoin = Mathf.RoundToInt(bonusCoinBase / 3f * star);
        result.value = bonusCoin;
        Service.account.me.coin += bonusCoin;

        yield return Service.Run(Service.account.SyncAccount());
    }

    public StageClearHistory GetHistory(int stageNo)
    {
        if (histories.ContainsKey(stageNo))
            return histories[stageNo];

        // A missing stage yields a fresh record that is not stored until a win writes it back.
        return new StageClearHistory{stageNo = stageNo};
    }

    private int RandomNormalStage()
    {
        // The integer range gives 1–8, and skipping 5 yields 1–4 or 6–9. Half the time 10 is
        // added, giving 11–14 or 16–19.
        var val = UnityEngine.Random.Range(1, 9);
        if (val >= 5) ++val;
        if (UnityEngine.Random.Range(0, 2) == 0) val += 10;
        return val;
    }

    public List<int> RandomEndlessStages()
    {
        var stages = new List<int>();

        var normalStageCount = 4;
        var specialStageCount = 9;
        var bossStageCount = 8;
        // The first two iterations use fewer stages and lower caps; from the third on the defaults
        // apply.
        if (endlessIteration == 0) {
            normalStageCount = 2;
            specialStageCount = 5;
            bossStageCount = 4;
        } else if (endlessIteration == 1) {
            normalStageCount = 3;
            specialStageCount = 7;
            bossStageCount = 6;
        }

        for (var i = 0; i < normalStageCount; ++i) {
            var stageNo = RandomNormalStage();
            // Each normal stage is offset by 20 per slot, e.g. slot 1 with 13 becomes 33.
            stages.Add(i * 20 + stageNo);
        }

        // The upper bound is exclusive, so on the first iteration (cap 5) this picks 10, 20, 30 or
        // 40.
        var specialValue = UnityEngine.Random.Range(1, specialStageCount);
        stages.Add(specialValue * 10);

        var bossValue = UnityEngine.Random.Range(1, bossStageCount);
        // Boss stages end in 5, e.g. 15, 25 or 35 when the cap is 4.
        stages.Add(bossValue * 10 + 5);

        // Advancing here makes the next call use the next tier's counts and speed.
        endlessIteration = endlessIteration + 1;
        currentStageNo = 0;
        return stages;
    }

    public void StartNewStage() {
        endlessIteration = 0;
        endlessCoin = 0;
        endlessDistance = 0f;
        reaminBubbleCount = 0;
        previousRecord = Service.account.me.bestScore;

        // Only endless mode carries bubbles in, capped at three, e.g. 5 owned gives 3.
        if (endlessMode) {
            reaminBubbleCount = Service.account.me.bubbleCount;
            reaminBubbleCount = Mathf.Min(3, reaminBubbleCount);
        }
    }

    public int GetStarCount()
    {
        var ret = 0;
        foreach (var history in histories.Values)
        {
            ret += history.star;
        }

        return ret;
    }

    private bool Load()
    {
        var data = ServiceUtil.LoadDecryptTextFile("stageClearHistory");
        // An empty file returns false and leaves the current histories untouched.
        if (data.Length == 0)
        {
            return false;
        }

        try {
            histories.Clear();
            var load = JsonMapper.ToObject<StageClearHistory[]>(data);
            for (var i = 0; i < load.Length; ++i)
            {
                // A duplicate stageNo makes Add throw, which lands in the catch and keeps the
                // entries added before it.
                histories.Add(load[i].stageNo, load[i]);
            }
        }
        catch (Exception e)
        {
            logger.LogError(e.ToString());
            return false;
        }

        return true;
    }

    private bool Save()
    {
        var list = new List<StageClearHistory>();
        foreach (var history in histories.Values) {
            list.Add(history);
        }

        var data = JsonMapper.ToJson(list);
        return ServiceUtil.SaveEncryptTextFile("stageClearHistory", data);
    }

    // Phantom methods.
    private float Encrypt(float data) { return phantom.Encrypt(data); }
    private float Decrypt(float data) { return phantom.Decrypt(data); }
    private int Encrypt(int data) { return phantom.Encrypt(data); }
    private int Decrypt(int data) { return phantom.Decrypt(data); }
    private long Encrypt(long data) { return phantom.Encrypt(data); }
    private long Decrypt(long data) { return phantom.Decrypt(data); }
};
