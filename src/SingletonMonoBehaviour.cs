/*
 * A generic lazy singleton: Instance finds the first active T, caches it, and logs an error if
 * none is found.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T>:MonoBehaviour where T:MonoBehaviour{
	static private T instance;
	public static T Instance{
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(T)) as T;

				if (instance == null) {
					Debug.LogError (typeof(T) + "is nothing");
				}
			}
			return instance;
		}
	}
}
