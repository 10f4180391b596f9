/*
 * Contract for pooling GoItem objects keyed by a path string.
 */
using UnityEngine;

public interface GoPooler
{
	float prepareTime { get; }

	void Prepare(string path, int count);
	void Return(GoItem item);
	T Get<T>(string path, GameObject parent = null) where T : GoItem;
}
