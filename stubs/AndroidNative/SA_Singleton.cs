// Stand-in for Stan's Assets' SA_Singleton<T> (global namespace): the plug-in's managers are
// single MonoBehaviours made on first use on an object of their own that survives scene loads.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	private static bool _created;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
				_created = true;
			}
			return _instance;
		}
	}

	public static T instance { get { return Instance; } }

	/// <summary>True once the manager was made and has been destroyed since (e.g. at shutdown).</summary>
	public static bool IsDestroyed { get { return _created && _instance == null; } }

	/// <summary>The manager if it exists, without making one.</summary>
	protected static T Existing { get { return _instance == null ? null : _instance; } }
}
