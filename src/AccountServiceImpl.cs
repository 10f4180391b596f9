/*
 * Holds the player account in memory, read from and written to an encrypted "account" file as
 * JSON, and creates a new account with 300 coins when loading fails. Regular AP is never stored as
 * a count but derived from the time since lastApTime, while extra AP is a stored counter.
 * Initialize has to run before the other members, since apExtra, ReduceAp and IncreseAp read me
 * directly.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class AccountServiceImpl : Singleton<AccountServiceImpl>, AccountService {
	Logger logger = new Logger("AccountService", false);

	public Model.Account me{ get; internal set; }

	public int playCountToBannerDisplay{ get {return 20;} }
	public float googleAdRate{ get {return 0.3f;} }	// 30%

	public int ap{ get { return GetCurrentAp(); } }
	public int apExtra{ get { return me.extraAp; } }
	public int apTotal{ get { return ap + apExtra;} }
	public int apMax{ get { return 30; } }
	public int apRechargeTime{ get { return 3*60; } }

	public IEnumerator Initialize()
	{
		if(Load() == false)
		{
			me = new Model.Account();
			me.coin = 300;
		}
		ValidateTime();

		yield break;
	}

	public IEnumerator SyncAccount()
	{
		Save();
		yield break;
	}

	/// <summary>
	/// A zero ad time starts at now, and any stored time later than now is pulled back to now so
	/// elapsed time never goes negative; a zero lastApTime is kept, which makes ap start full.
	/// </summary>
	void ValidateTime()
	{
		long now = Service.time.GetUnixTime();
		
		if(me.lastAdTimeInGame == 0) me.lastAdTimeInGame = now;
		if(me.lastAdTimeInShop == 0) me.lastAdTimeInShop = now;

		if(me.lastAdTimeInGame > now) me.lastAdTimeInGame = now;
		if(me.lastAdTimeInShop > now) me.lastAdTimeInShop = now;
		if(me.lastApTime > now) me.lastApTime = now;
	}

	bool Load()
	{
		string json = ServiceUtil.LoadDecryptTextFile("account");
		if(json.Length == 0) return false;

		try
		{
			me = JsonMapper.ToObject<Model.Account>(json);
		}
		catch(System.Exception e)
		{
			logger.LogError(e.ToString());
			return false;
		}
		if(me == null) return false;

		return true;
	}

	bool Save()
	{
		string json = JsonMapper.ToJson(me);
		return ServiceUtil.SaveEncryptTextFile("account", json);
	}

	int GetCurrentAp()
	{
		if (me == null)
			return 0;

		long now = Service.time.GetUnixTime();

		if(me.lastApTime > now)
		{
			me.lastApTime = now;
		}

		long unixTime = now - me.lastApTime;
		// Integer division: 1000 seconds since lastApTime gives 1000/180 = 5 points, capped at
		// apMax.
		int currentAp = (int)(unixTime / apRechargeTime);

		return Mathf.Min(currentAp, apMax);
	}

	public bool ReduceAp ()
	{
		// Extra AP is spent before regular AP; with neither, nothing changes and false is returned
		// without saving.
		if (apExtra > 0)
		{
			me.extraAp--;
		}
		else if (ap > 0)
		{
			me.lastApTime += apRechargeTime;

			// 만약, 과거에 만충전이 되었다면 발생할수 있으므로 적어도 하나 이전에 만충전시간으로 기록해야한다
			long t = Service.time.GetUnixTime() - apRechargeTime * (apMax - 1);
			// Example: with lastApTime 10000 s ago, adding 180 still leaves ap capped at 30, so
			// clamping to now minus 180*29 leaves exactly 29.
			if(me.lastApTime < t)
				me.lastApTime = t;

			Service.noti.UpdateHeartFull();
			Service.noti.Save();
		}
		else
		{
			return false;
		}
		
		Save();

		return true;
	}

	public void IncreseAp(int amount)
	{
		me.extraAp += amount;
		Save();
	}
}
