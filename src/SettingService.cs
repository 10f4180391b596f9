/*
 * Settings contract: a Setting values object plus coroutine Initialize and Sync.
 */
using System.Collections;

public interface SettingService
{
	Setting values { get; }

	IEnumerator Initialize();
	IEnumerator Sync();
}
