/*
 * Lazily creates one shared T the first time instance is read.
 */
using UnityEngine;

public class Singleton<T> where T : new() 
{
	private static T _instance;

	public static T instance 
	{
		get {
			if (_instance == null) {
				_instance = new T();
			}
			return _instance;
		}
	}

}
