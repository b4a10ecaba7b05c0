// Stand-in for Stan's iOS Native ISN_Singleton<T> (global namespace): the plug-in's managers are
// single MonoBehaviours made on first use on an object of their own that survives scene loads.
using UnityEngine;

public abstract class ISN_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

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
			}
			return _instance;
		}
	}

	public static T instance { get { return Instance; } }
}
