/*
 * Counts seconds in a with a coroutine that ticks once per second, and shows them every frame as
 * mm:ss text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class racetimer : MonoBehaviour {
	public int a = 0;
	
	public Text time;

	void Start () {
		
		StartCoroutine("count");
		
	}


	void Update () {
		
		// For example, a = 125 gives 2 and 5, which is shown as 02:05.
		int minutes = a / 60;
		int seconds = a % 60;
		time.text = minutes.ToString("00") + ":" + seconds.ToString("00");
		
	}
	
	IEnumerator count() {
		while (true) {
			yield return new WaitForSeconds(1);
			a ++;
		}
	}
}
