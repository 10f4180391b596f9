/*
 * Stage progress contract: current and last stage, endless-mode counters, clear history, and
 * coroutine syncs of stage clears.
 */
using System.Collections;
using System.Collections.Generic;

public interface StageService
{
	int currentStageNo { get; set; }
	int lastStageNo { get; }
	int endlessEnteranceStage { get; }
	bool endlessMode { get; set; }
	int endlessIteration { get; }
	int endlessGameSpeed { get; }
	int endlessCoin { get; set; }
	int reaminBubbleCount { get; set; }
	int previousRecord { get; }
	float endlessDistance { get; set; }
	bool doingEnter { get; set; }

	IEnumerator Initialize();
	IEnumerator SyncClearStage(bool win, int star);
	IEnumerator SyncClearEndlessStage();
	/// <summary>
	/// Iterators can't have out parameters, so the bonus coin amount comes back through the
	/// Model.OutResult&lt;int&gt; holder.
	/// </summary>
	IEnumerator ReqBonusCoin(int star, Model.OutResult<int> result);
	StageClearHistory GetHistory(int stageNo);
	List<int> RandomEndlessStages();
	void StartNewStage();
	int GetStarCount();
}
