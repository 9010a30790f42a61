using UnityEngine;

namespace Torronor {
	/// <summary>
	/// Persistent single-instance base: finds an existing T or creates one that survives scene
	/// loads.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
	    static T _instance;
	
		
		public static T Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = (T) FindObjectOfType(typeof(T));
					
					// With several instances present, the first one found is returned without
					// creating anything.
					if (FindObjectsOfType(typeof(T)).Length > 1)
					{
						return _instance;
					}
					
					if(_instance == null)
					{
						GameObject singleton = new GameObject();
						_instance = singleton.AddComponent<T>();
						singleton.name = "(singleton) "+ typeof(T).ToString();
						DontDestroyOnLoad(singleton);
					}
				}
			
				return _instance;
			}
		}

		/// <summary>
		/// Destroys the whole GameObject of a second instance that is not Instance, so only one is
		/// kept.
		/// </summary>
		public virtual void Awake() {
				T[] instances = FindObjectsOfType< T >();
				if (instances.Length > 1 && Instance != this)
			        {
			            Destroy(gameObject);
			        }
		}
		
	}
}
