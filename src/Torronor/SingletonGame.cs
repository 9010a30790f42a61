/*
 * Gives T a lazily found or created instance like Singleton<T>, except that a created object is
 * not kept across scene loads and no Awake removes duplicates.
 */
using UnityEngine;

namespace Torronor {
	public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
	{
	    static T _instance;
	
		
		public static T Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = (T) FindObjectOfType(typeof(T));
					
					if (FindObjectsOfType(typeof(T)).Length > 1)
					{
						return _instance;
					}
					
					if(_instance == null)
					{
						GameObject singleton = new GameObject();
						_instance = singleton.AddComponent<T>();
						singleton.name = "(singleton) "+ typeof(T).ToString();
					}
				}
			
				return _instance;
			}
		}
		
	}
}
