/*
 * Lazily finds and caches the one T under ParentOfDisabled, searching inactive children too, so
 * disabled objects can still be reached as singletons.
 */
using UnityEngine;

public class DisabledSingleton< T > where T : Component
{
	static T sInstance = null;
	
	public static T instance
	{
		get 
		{
			if ( sInstance == null )
			{
				if ( ParentOfDisabled.instance != null )
				{
					Component[] instances = ParentOfDisabled.instance.GetComponentsInChildren( typeof( T ), true);
					// Zero or several matches log an error and leave the cache null, so the search
					// runs again on the next access.
					if ( instances.Length != 1 )
					{
						GeneratedPlugin.DebugLogError( "expecting there to be 1 " + typeof(T) + " singleton, found " + instances.Length + " instead" );
					}
					else
					{
						sInstance = instances[0] as T;
					}
				}
				else
				{
					GeneratedPlugin.DebugLogWarning( "ParentOfDisabled.instance was null?" );
				}
			}
			
			return sInstance;
		}
	}
}
