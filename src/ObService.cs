/*
 * Map contract: Emit with or without a stage list, RunMap, and an onNewStageBegin callback that
 * takes a stage number.
 */
using System.Collections.Generic;

public delegate void OnNewStageBegin(int stageNo);

public interface ObService
{
	float startingPoint { get; }
	float totalLength { get; }
	int totalCoin { get; set; }
	bool hasActiveMap { get; }
	OnNewStageBegin onNewStageBegin { get; set; }

	void Emit();
	void Emit(List<int> stages);
	void RunMap();
}
