using UnityEngine;


/// <summary>
/// Sits on the "forSound" object and plays or stops the menu background music, the play-area
/// music and the siren.
/// </summary>
public class BGSound : MonoBehaviour {

	public AudioSource backgrnd;
	public AudioSource playArea;
	public AudioSource siren;

	public void backgrndOn () {
		if(!backgrnd.isPlaying)
			backgrnd.Play();
	}

	public void backgrndOff () {
		backgrnd.Stop();
	}

	public void playAreaStop () {
		playArea.Stop();
	}

	public void sirenoff () {
		siren.Stop();
	}
}
