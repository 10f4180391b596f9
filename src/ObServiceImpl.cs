/*
 * Builds stage tile maps from pooled stage prefabs, lays them out to the right of startingPoint,
 * and works out the total course length. Emit() uses the current stage, and Emit(list) chains
 * several stages. Both leave the maps inactive and may prepare a new-record marker. RunMap must
 * come after Emit. It aligns the maps with the ground's scroll offset, places the marker, and lets
 * Update start ticking maps and raising onNewStageBegin.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObServiceImpl : SingletonGameObject<ObServiceImpl>, ObService
{
	public float startingPoint{ get; internal set; }
	public float totalLength{ get; set; }
	public int totalCoin{ get; set; }
	
	private GameObject pipes;
	
	private string pipePath = "Prefabs/Stage/Stage";
	
	private bool isMapRunning;
	
	private List<StageTileMap> tileMap = new List<StageTileMap>();
	public bool hasActiveMap { get; internal set; }
	
	public OnNewStageBegin onNewStageBegin{ get; set; }
	
	NewRecordLine newRecordLine;	
	
	private Land land;
	
	void Awake()
	{
		pipes = GameObject.Find("Pipes");
		land = GameObject.Find("Land").GetComponent<Land>();
		
		// 256 units, eight 32-unit tiles.
		startingPoint = 32f * 8;
	}
	
	public void Emit()
	{
		Vector3 position = new Vector3(startingPoint, -230f, 0);
		
		StageTileMap stageTileMap = MakeStageTileMap(Service.stage.currentStageNo, position);
		
		// For example, a map 100 tiles wide gives 3200 + 384 = 3584.
		totalLength = stageTileMap.width * 32 + startingPoint * 1.5f;
		hasActiveMap = false;		
		
		if (Service.account.me.bestRun != 0 && Service.stage.endlessMode)
		{
			MakeNewLine();
		}
	}
	
	private StageTileMap MakeStageTileMap(int stageNo, Vector3 position)
	{
		StageTileMap tile = Service.goPooler.Get<StageTileMap>(pipePath + stageNo, pipes);
		
		// Needs an active scene object with this exact name, since GameObject.Find only returns
		// active objects.
		string tileName = "TileMap" + stageNo + " Render Data";
		GameObject go = GameObject.Find(tileName);
		go.AddComponent<StageTileMap>();
		go.transform.localPosition = position;
		
		StageTileMap data = go.GetComponent<StageTileMap>();
		data.stageNo = stageNo;
		data.width = tile.width;
		
		go.SetActive(false);
		
		tileMap.Add(data);
		
		return data;
	}
	
	private void MakeNewLine()
	{
		newRecordLine = Service.goPooler.Get<NewRecordLine>("Prefabs/Etc/NewRecordLine", gameObject);
		newRecordLine.gameObject.SetActive(false);		
	}
	
	public void Emit(List<int> stages)
	{
		Vector3 position = new Vector3(startingPoint, -230f, 0);
		
		totalLength = startingPoint;

		foreach(int stageNo in stages)
		{
			StageTileMap stageTileMap = MakeStageTileMap(stageNo, position);
			
			// Each stage takes its width in tiles times 32 plus a 256 gap. Widths 50 and 60 give
			// 256 + 1856 + 2176 = 4288.
			float delta = stageTileMap.width * 32 + startingPoint;
			position.x += delta;
			totalLength += delta;
		}
		
		hasActiveMap = false;
		
		if (Service.account.me.bestRun != 0 && Service.stage.endlessMode)
		{
			MakeNewLine();
		}
	}
	
	public void RunMap()
	{
		foreach(StageTileMap tileMap in this.tileMap)
		{
			// Shifts the maps left by the ground's offset inside a 32-unit tile plus 16; for
			// example, runLength 100 gives -(4) - 16 = -20.
			float delta = -(land.runLength % 32) - 16;
			
			Vector3 position = tileMap.transform.localPosition;
			position.x += delta;
			tileMap.transform.localPosition = position;
			
			if (newRecordLine != null)
			{
				Vector3 p = Vector3.zero;
				// The marker sits at the distance still needed to beat the best run, shifted by
				// the same delta and measured from the bird's world x.
				p.x = Service.account.me.bestRun - Service.play.totalRun + delta;
				p.x += Service.play.bird.transform.position.x;
				newRecordLine.transform.position = p;
				newRecordLine.gameObject.SetActive(true);
			}
		}
		
		isMapRunning = true;
	}
	
	void Update()
	{
		if (!isMapRunning) return;
		
		for(int i = 0; i < tileMap.Count; ++i)
		{
			StageTileMap thisTile = tileMap[i];
			// Every map whose heartbeat returns true sets hasActiveMap and raises the event with
			// its stage number, which can happen more than once in a frame.
			if (thisTile.OnHeartBeat())
			{
				hasActiveMap = true;
				if (onNewStageBegin != null)
				{
					onNewStageBegin(thisTile.stageNo);
				}
			}
		}
	}
}
