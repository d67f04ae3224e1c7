using UnityEngine;

public class Singleton< T > where T : Component
{
	static T sInstance = null;

	// The one T of the scene, found on first use and again once the cached one is destroyed;
	// null while the scene holds none.
	public static T instance
	{
		get
		{
			if ( sInstance == null )
			{
				sInstance = Object.FindObjectOfType( typeof( T ) ) as T;
			}
			return sInstance;
		}
	}
}
