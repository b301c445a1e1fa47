/*
 * Finds a scene object of type T on demand and caches it while non-null.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{	
	protected static T instance;
	
    public static T Instance{
		get{
			if(instance == null){
				instance = (T) FindObjectOfType(typeof(T));
			}                
			return instance;
		}
    }
}
