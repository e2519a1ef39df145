/*
 * Drives the main menu. Start finds the BGSound on forSound, turns background music on, stops the
 * play-area and siren sounds, and hides the options canvas. It then sets both preferences to on
 * the first time and matches the images and music to them. Buttons switch between the main and
 * options canvases, open external pages, load splashloading, and toggle CityTruck_Music and
 * CityTruck_Sound. Only the music preference starts or stops sound here; the sound preference only
 * swaps its images.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class splash : MonoBehaviour {

	public Canvas main;
	public Canvas option;

	public RawImage  M_on_img;
	public RawImage  M_off_img;
	public RawImage  S_on_img;
	public RawImage  S_off_img;

	/// <summary>
	/// Cached in Start and used by SoundCheck and the music buttons.
	/// </summary>
	BGSound SoundObject;

	void Start () {

		BGSound startSound = GameObject.Find("forSound").GetComponent<BGSound>();

		startSound.backgrndOn();        
		startSound.playAreaStop();
		startSound.sirenoff();
		 
		 

		option.enabled =false;


		SoundObject = GameObject.Find("forSound").GetComponent<BGSound>();




		// GetInt returns 0 for a missing key, so this block runs only until mmmm has been stored;
		// after that, saved choices are kept.
		if(PlayerPrefs.GetInt("mmmm")==0){
			PlayerPrefs.SetInt("CityTruck_Music",1);
			PlayerPrefs.SetInt("CityTruck_Sound",1);
			PlayerPrefs.SetInt("mmmm",1);
		}


		// Must come after SoundObject is assigned, because SoundCheck calls it.
		SoundCheck();

	}


	IEnumerator add(){

		yield return new WaitForSeconds(0.5f) ;
		GameObject go1 = GameObject.Find("forAdd");
	}



	/// <summary>
	/// Any stored value other than 0 counts as on, and one image in each pair is left enabled.
	/// </summary>
	void SoundCheck(){

		if(PlayerPrefs.GetInt("CityTruck_Music")==0){

			M_on_img.enabled =false;
			M_off_img.enabled =true;
			SoundObject.backgrndOff();
			SoundObject.playAreaStop();
		}
		else{
			M_on_img.enabled =true;
			M_off_img.enabled =false;
			SoundObject.backgrndOn();        
			SoundObject.playAreaStop();
		}

		if(PlayerPrefs.GetInt("CityTruck_Sound")==0){
			S_on_img.enabled =false;
			S_off_img.enabled =true;
		}
		else{
			S_on_img.enabled =true;
			S_off_img.enabled =false;
		}

	}

	void Update () {



	}


	public  void play()
	{
 
		Application.LoadLevel("splashloading");

	}

	public  void opt()
	{
		option.enabled =true;
		main.enabled =false;
	}

	public  void moregames()
	{

		Application.OpenURL("https://play.google.com/store/apps/developer?id=3D+DALNEMEX");
	}

	public  void rateus()
	{

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zensato.speedstuntrace");
	}

	public  void ok()
	{
		option.enabled =false;
		main.enabled =true;
	}

	public  void PolicyLink()
	{


		Application.OpenURL("http://lanvivia.example/lanviVia_Privacy_policy.php");
	}



	/// <summary>
	/// Acts only when music is stored as 0, so repeat presses do nothing; MusicOffClick mirrors
	/// this and acts only when the value is exactly 1.
	/// </summary>
	public  void MusicOnClick()
	{
		if(PlayerPrefs.GetInt("CityTruck_Music")==0){

			M_on_img.enabled =true;
			M_off_img.enabled =false;
			PlayerPrefs.SetInt("CityTruck_Music",1);
			SoundObject.backgrndOn();        
			SoundObject.playAreaStop();

		}

	}
	public  void MusicOffClick()
	{
		if(PlayerPrefs.GetInt("CityTruck_Music")==1){
			M_on_img.enabled =false;
			M_off_img.enabled =true;
			PlayerPrefs.SetInt("CityTruck_Music",0);
			SoundObject.backgrndOff();
			SoundObject.playAreaStop();

		}

	}



	/// <summary>
	/// Changes only the images and the stored value; no sound is started or stopped here.
	/// </summary>
	public  void SoundOnClick()
	{
		if(PlayerPrefs.GetInt("CityTruck_Sound")==0){

			S_on_img.enabled =true;
			S_off_img.enabled =false;
			PlayerPrefs.SetInt("CityTruck_Sound",1);

		}

	}
	public  void SoundOffClick()
	{
		if(PlayerPrefs.GetInt("CityTruck_Sound")==1){

			S_on_img.enabled =false;
			S_off_img.enabled =true;
			PlayerPrefs.SetInt("CityTruck_Sound",0);

		}

	}



}
