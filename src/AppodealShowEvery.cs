/*
 * Keeps one persistent instance that, from Start onward, waits the interval (60 seconds), logs an
 * analytics event and asks AppodealInitialize to show an interstitial, repeating for as long as
 * the object lives.
 */
using UnityEngine;
using System.Collections;

public class AppodealShowEvery : MonoBehaviour {

	public static AppodealShowEvery instance = null;
	private float interval = 60.0f;






	void Start ()
	{

		StartCoroutine( Show() );

	} 

	void Awake() 
	{

		if (instance) 
		{ 
			DestroyImmediate (gameObject); 
		} 	
		else 
		{ 
			DontDestroyOnLoad (gameObject); 
			instance = this; 


		} 
	} 

	private IEnumerator Show ()
	{
		while (true) {
			yield return new WaitForSeconds( interval ) ;
			GoogleAnalytics.instance.LogEvent ("show ad", "show ad");
			AppodealInitialize.Show ();

		}

	} 
}
