/*
 * Contract for the player's account: saved data, ad pacing values, AP counts and limits, loading,
 * syncing and spending.
 */
using UnityEngine;
using System.Collections;

public interface AccountService {
	Model.Account me{ get; }

	int playCountToBannerDisplay{ get; }
	float googleAdRate{ get; }

	int ap{ get; }
	int apExtra{ get; }
	int apTotal{ get; }
	int apMax{ get; }
	int apRechargeTime{ get; }

	IEnumerator Initialize();
	IEnumerator SyncAccount();
	bool ReduceAp();
	void IncreseAp(int amount);
}
