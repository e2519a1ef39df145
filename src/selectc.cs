/*
 * Runs a car picker: one GOList entry is shown at a time, and the left and right buttons step
 * through the list, wrapping at both ends. The chosen index is saved under MyCar, which the follow
 * camera reads when its scene starts. Start hides both alert canvases, deactivates every entry and
 * then shows entry 0. Play loads the loading scene. The truck video action checks for a web
 * response and shows the alerts if the request fails.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;





public class selectc : MonoBehaviour {

	public GameObject[] GOList;

	public Canvas LockAlert;

	public Canvas nointernet;

	/// <summary>
	/// Index of the active GOList entry; after Start, only ShowID changes it.
	/// </summary>
	private int _currentID;
	int _currentID1;

	void Start () {

		nointernet.enabled = false;

		LockAlert.enabled = false;

		_currentID =0;

		// Resets the stored choice to the first entry each time this scene starts.
		PlayerPrefs.SetInt("MyCar",_currentID);

		foreach(var item in GOList)
			item.SetActive(false);
		// With _currentID already 0, this deactivates entry 0 and then reactivates it, leaving
		// only that entry visible.
		ShowID (0);

	}

	void Update () {

		if(_currentID==1){
			LockAlert.enabled = false;
		}
		else if(_currentID==2){
			LockAlert.enabled = false;
		}
		else if(_currentID==3){
			LockAlert.enabled = false;
		}
		else if(_currentID==4){
			LockAlert.enabled = false;
		}
		else if(_currentID==5){
			LockAlert.enabled = false;
		}
		else if(_currentID==6){
			LockAlert.enabled = false;
		}
		else{
			LockAlert.enabled = false;
		}
	}

	public void getLeftHit()
	{
			ShowPrevious();
			// Saved after ShowPrevious has moved _currentID, so the stored value matches the entry
			// now visible.
			PlayerPrefs.SetInt("MyCar",_currentID);
	}

	public void getRightHit()
	{	
			ShowNext();
			PlayerPrefs.SetInt("MyCar",_currentID);
	}


	void ShowNext()
	{
		_currentID1++;
		ShowID(_currentID+1);

	}

	void ShowPrevious()
	{
		_currentID1--;
		ShowID(_currentID-1);
	}

	/// <summary>
	/// Any negative index maps to the last entry, and any index past the end maps to 0. With 5
	/// entries, -1 becomes 4 and 5 becomes 0. The old entry is turned off before the new one is
	/// turned on, so one entry stays active.
	/// </summary>
	void ShowID(int ID)
	{


		if(ID<0)
		{
			ID = GOList.Length-1;
		}
		else if(ID> GOList.Length-1)
		{
			ID=0;
		}

		GOList[_currentID].SetActive(false);
		_currentID =ID;
		GOList[_currentID].SetActive(true);





	}
	/// <summary>
	/// Every branch loads the same scene, so the choice reaches the next scene only through the
	/// MyCar preference.
	/// </summary>
	public  void Play()
	{   
		if(_currentID == 1){
			Application.LoadLevel("loading");
		}
		else if(_currentID == 2){
			Application.LoadLevel("loading");
		}
		else if(_currentID == 3){
			Application.LoadLevel("loading");
		}
		else if(_currentID == 4){
			Application.LoadLevel("loading");
		}
		else if(_currentID == 5){
			Application.LoadLevel("loading");
		}
		else if(_currentID == 6){
			Application.LoadLevel("loading");
		}
		else{
			Application.LoadLevel("loading");
		}

		PlayerPrefs.SetInt("MyCar",_currentID);
	}

	void FixedUpdate() {



	}

	public  void WatchVideoToTruck()
	{

		// Stores the current index under MILAN before the connection check starts.
		PlayerPrefs.SetInt("MILAN",_currentID);
		StartCoroutine("checkInternetConnectionForTruck");
	}

	/// <summary>
	/// Waits for the request to finish. If it fails, both the lock alert and the no-internet canvas
	/// are shown, and ok hides only the no-internet one.
	/// </summary>
	IEnumerator checkInternetConnectionForTruck(){
		WWW www = new WWW("http://google.com");
		yield return www;
		if (www.error == null){

			
			GameObject ad = GameObject.Find("forAdd");
			
			if(ad)
			{
			}						
		} else {
			LockAlert.enabled = true;
			nointernet.enabled = true;
		}
	}

	public  void ok()
	{

		nointernet.enabled = false;

	}
	public  void back()
	{

		Application.LoadLevel("splash");

	}

	public  void moregame()
	{

		Application.OpenURL("https://play.google.com/store/apps/developer?id=3D+DALNEMEX");
	}

}
