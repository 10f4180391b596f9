using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of GoItem objects, one per resource path. Returned items are kept inactive and handed out
/// again; items destroyed meanwhile (e.g. with their scene) are dropped.
/// </summary>
public class GoPoolerImpl : Singleton<GoPoolerImpl>, GoPooler
{
	Logger logger = new Logger("GoPooler");
	Dictionary<string, List<GoItem>> pools = new Dictionary<string, List<GoItem>>();

	/// <summary>
	/// Real seconds spent in Prepare, all calls together.
	/// </summary>
	public float prepareTime { get; private set; }

	public void Prepare(string path, int count)
	{
		float start = Time.realtimeSinceStartup;

		for (int i = 0; i < count; ++i) {
			GoItem item = Create<GoItem>(path);
			if (item == null)
				break;
			item.Prepare();
			Return(item);
		}

		prepareTime += Time.realtimeSinceStartup - start;
	}

	public void Return(GoItem item)
	{
		if (item == null)
			return;

		item.OnGoingIntoPool();
		item.gameObject.SetActive(false);

		// Items that did not come from a pool are only deactivated.
		if (string.IsNullOrEmpty(item.resourcePath))
			return;

		List<GoItem> pool = GetPool(item.resourcePath);
		if (!pool.Contains(item))
			pool.Add(item);
	}

	/// <summary>
	/// A pooled item of the path, or a new one from its prefab; active, under parent when one is
	/// given. Null when the prefab is missing.
	/// </summary>
	public T Get<T>(string path, GameObject parent = null) where T : GoItem
	{
		T item = Take<T>(path);
		if (item == null)
			item = Create<T>(path);
		if (item == null)
			return null;

		item.resourcePath = path;
		if (parent != null)
			item.transform.SetParent(parent.transform, false);
		item.gameObject.SetActive(true);
		item.OnGettingOutPool();
		return item;
	}

	/// <summary>
	/// Takes a waiting item out of the pool, dropping destroyed ones (Unity null).
	/// </summary>
	T Take<T>(string path) where T : GoItem
	{
		List<GoItem> pool = GetPool(path);
		while (pool.Count > 0) {
			GoItem pooled = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
			if (pooled == null)
				continue;

			T item = pooled as T;
			if (item == null)
				item = pooled.GetComponent<T>();
			if (item != null)
				return item;
		}
		return null;
	}

	T Create<T>(string path) where T : GoItem
	{
		GameObject prefab = Resources.Load<GameObject>(path);
		if (prefab == null) {
			logger.LogError("missing prefab " + path);
			return null;
		}

		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		T item = go.GetComponent<T>();
		if (item == null) {
			logger.LogError("no " + typeof(T).Name + " on " + path);
			GameObject.Destroy(go);
			return null;
		}
		item.resourcePath = path;
		return item;
	}

	List<GoItem> GetPool(string path)
	{
		List<GoItem> pool;
		if (!pools.TryGetValue(path, out pool)) {
			pool = new List<GoItem>();
			pools[path] = pool;
		}
		return pool;
	}
}
