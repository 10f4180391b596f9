/*
 * Lazily creates a GameObject named "_" plus T's name, with a T component attached. Once the
 * application is quitting, instance returns null instead of creating a new one.
 */
using UnityEngine;

public class SingletonGameObject<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	
	private static bool quit = false;
	void OnApplicationQuit() {
		quit = true;
	}
	
	void OnDestroy() {
		// Clearing the static field lets the next access build a fresh instance.
		_instance = null;
	}

	public static T instance 
	{
		get {
			if (quit) return null;
			
			if (_instance == null) {
				_instance = new GameObject ("_"+ typeof(T).Name)
					.AddComponent (typeof(T)) as T;
			}
			return _instance;
		}
	}
}
