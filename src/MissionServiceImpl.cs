/*
 * Tracks missions through two stages: a mission becomes cleared when a reported campaign win or
 * endless score meets its goal, and done when Sync pays its reward in coins. Initialize must run
 * first, since Load builds the fixed mission table and restores done ids from an encrypted file.
 * Sync writes the done ids back through Save. Cleared ids live only in memory, so missions cleared
 * but not yet synced are lost if the process ends before Sync. Both report methods skip ids
 * already in either set, so each mission is cleared and paid at most once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

using Model;

public class MissionServiceImpl : Singleton<MissionServiceImpl>, MissionService
{
    private Logger logger = new Logger("MissionService");

    /// <summary>
    /// doneIds is persisted; clearedIds holds ids cleared since the last Sync and is moved into
    /// doneIds there.
    /// </summary>
    HashSet<string> doneIds = new HashSet<string>();
    HashSet<string> clearedIds = new HashSet<string>();

    Dictionary<string, Mission> missions = new Dictionary<string, Mission>(); 
    
    public MissionServiceImpl()
    {
    }

    public IEnumerator Initialize() {
        // A false result (no saved file, or unparsable contents) still leaves the full mission
        // table loaded with no done ids.
        if (!Load()) {
        }

        yield break;
    }

    public void ReportCampaign(bool win, int stage) {
        // Losses change nothing. ChapterClear goals are compared with the stage just won, so a
        // goal of 40 clears on a win at stage 45 but not at stage 39. AllStar missions use the
        // stage service's star count instead.
        if (!win) return;
        
        foreach (var mission in missions.Values) {
            if (doneIds.Contains(mission.id)) continue;
            if (clearedIds.Contains(mission.id)) continue;

            if (mission.type == MissionType.ChapterClear) {
                if (stage >= mission.goal) {
                    clearedIds.Add(mission.id);    
                }
            }

            if (mission.type == MissionType.AllStar) {
                if (Service.stage.GetStarCount() >= mission.goal) {
                    clearedIds.Add(mission.id);    
                }
            }
        }
    }
    
    /// <summary>
    /// Each Score mission is checked against this single run's score, not a running total; a score
    /// of 1200 clears every pending Score mission whose goal is at most 1200.
    /// </summary>
    public void ReportEndless(int score) {
        foreach (var mission in missions.Values) {
            if (doneIds.Contains(mission.id)) continue;
            if (clearedIds.Contains(mission.id)) continue;
            
            if (mission.type == MissionType.Score) {
                if (score >= mission.goal) {
                    clearedIds.Add(mission.id);
                }
            }
        }
    }

    public List<Mission> GetClearedMissions() {
        List<Mission> ret = new List<Mission>();
        foreach (var id in clearedIds) {
            // Indexing is safe because cleared ids are only ever taken from missions in this same
            // table.
            ret.Add(missions[id]);
        }
        return ret;
    }

    public IEnumerator Sync() {
        // Rewards are summed and then added in one step: clearing missions worth 1000 and 2000
        // adds 3000 coins.
        int coin = 0;
        foreach (var id in clearedIds) {
            doneIds.Add(id);
            var mission = missions[id];
            coin += mission.reward;
        }

        // Emptying the set before yielding means a second Sync that starts during the account sync
        // finds nothing left to pay.
        clearedIds.Clear();
        
        Service.account.me.coin += coin;
        yield return Service.Run(Service.account.SyncAccount());
        
        // Done ids are written only after the account sync finishes; if execution stops before
        // then, the updated set is not stored.
        Save();
    }
    
    public Mission GetMission(string id)
    {
        if (!missions.ContainsKey(id))
            return null;
        
        return missions[id];
    }

    public bool IsDone(string id) {
        if (doneIds.Contains(id))
            return true;

        return false;
    }
    
    private void AddMission(Mission mission) {
        // Dictionary.Add throws on a duplicate key, so every mission in Load needs a distinct id.
        missions.Add(mission.id, mission);
    }
    
    private bool Load()
    {
        // Clearing first lets Load run again without AddMission hitting duplicate keys.
        missions.Clear();
        doneIds.Clear();

        AddMission(new Mission(1, MissionType.ChapterClear, "YOUR_ACHIEVEMENT_ID_1", 20, 1000)); 
        AddMission(new Mission(2, MissionType.ChapterClear, "YOUR_ACHIEVEMENT_ID_2", 40, 2000));
        AddMission(new Mission(3, MissionType.ChapterClear, "YOUR_ACHIEVEMENT_ID_3", 60, 3000)); 
        AddMission(new Mission(4, MissionType.ChapterClear, "YOUR_ACHIEVEMENT_ID_4", 80, 4000));
        AddMission(new Mission(5, MissionType.AllStar, "YOUR_ACHIEVEMENT_ID_5", 240, 10000));
        AddMission(new Mission(6, MissionType.Score, "YOUR_ACHIEVEMENT_ID_6", 500, 1000, true)); 
        AddMission(new Mission(7, MissionType.Score, "YOUR_ACHIEVEMENT_ID_7", 1000, 2000, true)); 
        AddMission(new Mission(8, MissionType.Score, "YOUR_ACHIEVEMENT_ID_8", 1500, 4000, true)); 
        AddMission(new Mission(9, MissionType.Score, "YOUR_ACHIEVEMENT_ID_9", 2000, 8000, true)); 
        AddMission(new Mission(10, MissionType.Score, "YOUR_ACHIEVEMENT_ID_10", 3000, 16000, true));

        // Empty text counts as no saved progress; any other text must be a JSON array of id
        // strings.
        var text = ServiceUtil.LoadDecryptTextFile("missionDone");
        if (text.Length == 0)
            return false;
        
        try {
            List<string> ids = new List<string>();
            ids = JsonMapper.ToObject<List<string>>(text);
            foreach (var id in ids) {
                doneIds.Add(id);
            }

            return true;
        }
        catch (Exception e) {
            logger.LogError(e.ToString ());
            return false;
        }
    }
    
    private bool Save()
    {
        List<string> ids = new List<string>();
        foreach (var id in doneIds) {
            ids.Add(id);
        }
        // Written as a JSON array of strings, the same format Load parses back.
        var text = JsonMapper.ToJson(ids);
        
        return ServiceUtil.SaveEncryptTextFile("missionDone", text);
    }
}
