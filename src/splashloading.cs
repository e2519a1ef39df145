/*
 * Loads the choosecar scene as soon as this one starts.
 */
using UnityEngine;
using UnityEngine.UI;


public class splashloading : MonoBehaviour {


	void Start () {

		Application.LoadLevel("choosecar");


	}

	void Update () {
		 
	}
}
