/*
 * Shows logos on a persistent object. With no "Logic" object it shows the first two logos for
 * their waits, then, if not logged in, shows the third logo, locks the main buttons and waits for
 * login before hiding itself; otherwise it destroys "Logic" and hides. A duplicate reruns Start on
 * the existing instance and destroys itself.
 */
using UnityEngine;
using System.Collections;
using MyClassLibrary;
using ProtoBuf;

public class Splash : MonoBehaviour
{
	public Material[] logos;
	public float[]		waits;
	
	
	static	public	Splash  instance { get { return Singleton<Splash>.instance; } }
	
	void Awake()
	{
		if ( instance != this )
		{
			instance.Start();
			Destroy( gameObject );
		}
	}
	
	void Start()
	{
		DontDestroyOnLoad( gameObject );
		
		GameObject logicObject = GameObject.Find( "Logic" );
		
		if ( logicObject == null )
		{
			StartCoroutine( ShowSplash() );
		}
		else
		{
			// stop splash, tween and load komt on Logic timeline
			Debug.Log( "KILL SPLASH - TWEEN EXISTS, and MainObject is " + MasterObject.initialized );
			Destroy( logicObject );
			
			Util.SetActive( gameObject, false );
		}
	}
	
	void ShowScaledLogo( int logoIndex )
	{
		renderer.sharedMaterial = logos[logoIndex];

		int w = Screen.width;
		int h = Screen.height;

		// The quad is sized from screen pixels divided by 100, so a 1920x1080 screen gives a scale
		// of 19.2 by 10.8.
		gameObject.transform.localScale = new Vector3( w/100f, h/100f, 1 );
	}
	
	public void ShowTween( bool show )
	{
		if ( show ) ShowScaledLogo( 2 );
		else 
		{
			Debug.Log( "destroy splash screen" );
			Destroy( gameObject );
		}
	}
	
	IEnumerator ShowSplash()
	{
		// show both splash screens
		renderer.sharedMaterial = logos[0];
		for ( int l=0; l < 2; l++ )
		{
			ShowScaledLogo( l );
			yield return new WaitForSeconds( waits[l] );
		}
		
		// show warning
		if ( !TorvelixLogin.instance.IsLoggedIn() )
		{
			UIMainScreen.instance.DisableMainButtons( true );
			
			ShowScaledLogo( 2 );
			TorvelixLogin.instance.DoLogin();
			
			while ( !TorvelixLogin.instance.IsLoggedIn() ) yield return 0;
			UIMainScreen.instance.DisableMainButtons( false );
		}
		
		Util.SetActive( gameObject, false );
	}
}
