/*
 * Mission contract: coroutine setup and sync, campaign and endless result reports, and id lookups.
 */
using System.Collections;
using System.Collections.Generic;

public interface MissionService
{
	IEnumerator Initialize();
	void ReportCampaign(bool win, int stage);
	void ReportEndless(int score);
	List<Model.Mission> GetClearedMissions();
	IEnumerator Sync();
	Model.Mission GetMission(string id);
	bool IsDone(string id);
}
