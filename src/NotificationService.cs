/*
 * Notification contract with a coroutine Initialize, a heart-full update and Save.
 */
using System.Collections;

public interface NotificationService
{
	IEnumerator Initialize();
	void UpdateHeartFull();
	void Save();
}
