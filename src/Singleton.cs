using UnityEngine;

/// <summary>
/// A scene component with one instance, reached through Singleton&lt;T&gt;.instance (null when there is none in the scene).
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	public static T instance;

	protected virtual void Awake () {
		instance = this as T;
	}
}
