/*
 * Help overlay that pauses the game while enabled and, when the GameManager dude is set, disables
 * the in-game HUD buttons, restoring both on disable. On Start it wires the close button and loads
 * help.txt from StreamingAssets into the text body. Closing resets the main screen buttons if that
 * screen is active, then deactivates the overlay.
 */
using UnityEngine;

public class UIHelpScreen : MonoBehaviour
{
	public	MUIButton		closeButton;			// back to game
	public	BitmapTextRenderer		textBody;
	
	
	static	public	UIHelpScreen  instance { get { return DisabledSingleton<UIHelpScreen>.instance; } }
	
	// Use this for initialization
	void Start ()
	{
		closeButton.SetClickCallback( CloseHelp );
		ReadTextFile();
	}
	
	void OnEnable()
	{
		GameManager.instance.PauseGame( true );
		if ( GameManager.instance.dude != null ) UIInGameHud.instance.EnableButtons( false );
	}

	void OnDisable()
	{
		GameManager.instance.PauseGame( false );
		if ( GameManager.instance.dude != null ) UIInGameHud.instance.EnableButtons( true );
	}
	
	void ReadTextFile()
	{
		string fileName = Application.dataPath + "/StreamingAssets/help.txt";
		Debug.Log( "ReadTextFile " + fileName );
		
		// A missing file leaves the text body as it was.
		if ( System.IO.File.Exists( fileName ))
		{
			System.IO.FileStream fileStream = new System.IO.FileStream( fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read );
			System.IO.StreamReader reader = new System.IO.StreamReader( fileStream );

			string text = reader.ReadToEnd();
			fileStream.Close();

			textBody.text = text;
		}
	}

	void CloseHelp( MUIElement elem )
	{
		if ( UIMainScreen.instance.gameObject.active ) UIMainScreen.instance.ResetMainButtons();
		Util.SetActive( gameObject, false );
	}
}
