/*
 * Handles reaching the goal and failing. A collider tagged goal clears flag a, hides the slider,
 * sets the animator to idle and starts a timed win sequence: pops at 0.5 s, then the win panel
 * with sound and vibration at 1.5 s. playerfail plays the fail sound and vibrates at once, then
 * shows the loss panel two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ChartboostSDK;
using GoogleMobileAds.Examples;

public class reached : MonoBehaviour { 
	
	public static reached instance;
	public GameObject sliderholder;
	public Animator a1;
	public Slider s1;
	public GameObject finalline;

	public GameObject winpanel;
	public GameObject losspanel;

	public GameObject pop;
	public GameObject pop1;
	public bool isCash;
	/// <summary>
	/// Set true in Start and false once the goal is reached.
	/// </summary>
	public bool a;

	void Start()
    {
		pop.SetActive(false);
		pop1.SetActive(false);

		winpanel.SetActive(false);
		losspanel.SetActive(false);
		a = true;
		// Replaces any Inspector value with the first Animator on this object or its children.
		a1 = GetComponentInChildren<Animator>();

	}
	void Update()
	{
	}
	public void OnTriggerEnter(Collider other)

    {

		if (other.gameObject.CompareTag("goal"))

		{

			a = false;
			sliderholder.SetActive(false);
				// The walk flags are cleared so idle is the only state left true.
				a1.SetBool("happywalk", false);
	            a1.SetBool("sadwalk", false);
			a1.SetBool("idle", true);

			StartCoroutine(onwinpanel());


		}
		
	}



	IEnumerator onwinpanel()
	{
		
		yield return new WaitForSeconds(0.5f);
		pop.SetActive(true);
		pop1.SetActive(true);

		yield return new WaitForSeconds(1f);


		winpanel.SetActive(true);
		// The vibration goes through UiManager.instance, so that object must exist in the scene.
		if (AudioManager.instance)
		{

			AudioManager.instance.Play("LevelCom");
			UiManager.instance.Vibrations();

		}

	}
	public void playerfail()
	{
		StartCoroutine(onlosspanel());
		// Unlike UiManager, the sound plays right away and only the panel waits.
		if (AudioManager.instance)
		{

			AudioManager.instance.Play("LevelFail");
			UiManager.instance.Vibrations();

		}
	}


	IEnumerator onlosspanel()
	{
		
		yield return new WaitForSeconds(2f);
		losspanel.SetActive(true);
		
	}
}
