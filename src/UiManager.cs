/*
 * Drives the level screen: win and loss panels, the pause panel, the level label, scene navigation
 * and interstitial ads through ADManager or Chartboost. The ad timer is shared state: setting
 * insertTimeCount to 1 starts a one-second countdown that Update runs on unscaled time, so it
 * still fires while timeScale is 0, then calls showad. Start also queues one ad after a second.
 * Win and loss go through coroutines that delay the panel, play a sound and vibrate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using ChartboostSDK;
using GoogleMobileAds.Examples;

public class UiManager : MonoBehaviour
{
	public static UiManager instance;
	public GameObject winpanel;
	public GameObject losspanel;
	public Text levelNo;
	private bool isAdShow;

	public GameObject tishichuang;
	/// <summary>
	/// Seconds left before showad runs. Zero or less means no countdown is pending.
	/// </summary>
	private float insertTimeCount;

	public GameObject pause;

	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		Chartboost.cacheInterstitial(CBLocation.Default);


		winpanel.SetActive(false);
		losspanel.SetActive(false);
		isAdShow = false;
		// Uses 1 when no level has been saved yet.
		levelNo.text = "关卡 " + PlayerPrefs.GetInt("level", 1).ToString();
		Invoke("showad", 1);

		// timeScale persists across scene loads, so this clears a pause carried over from the last
		// scene.
		Time.timeScale = 1;
	}
	public void showtishi()
	{
		tishichuang.SetActive(true);

		insertTimeCount = 1;
		Time.timeScale = 0;
	}
	public void close()
	{
		Time.timeScale = 1;
	}
	public void showad()
	{
		ADManager._instance.showInsert();
	}

	void Update()
	{
		if (insertTimeCount > 0)
		{
			insertTimeCount -= Time.unscaledDeltaTime;
			if (insertTimeCount <= 0)
			{
				showad();
				print("===================");
			}
		}
	}
	public void nextlevel()
	{
		Time.timeScale = 1;

		// From saved level 5 up, loads a random build index from 1 to 3, because the int max is
		// exclusive, while the counter keeps rising: level 7 saves 8. GetInt with no default gives
		// 0 when unset.
		if (PlayerPrefs.GetInt("level") > 4)
		{
			int x = Random.Range(1, 4);
			PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
			SceneManager.LoadScene(x);

		}
		else
		{
			// Up to level 4, the saved level follows the build index: from scene 2 it saves 3 and
			// loads scene 3.
			PlayerPrefs.SetInt("level", SceneManager.GetActiveScene().buildIndex + 1);
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
		}
	}

	public void Pause()
	{
		pause.SetActive(true);
		Time.timeScale = 0;
		insertTimeCount = 1;
	}

	public void gamejix()
	{
		pause.SetActive(false);
		Time.timeScale = 1;
	}

	public void mun()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene(0);
	}
	public void restartlevel()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void Ads()
	{

		// Start resets this, so Ads tries at most once per scene load.
		if (isAdShow == false)
		{

			isAdShow = true;

			if (Chartboost.hasInterstitial(CBLocation.Default))
			{
				Chartboost.showInterstitial(CBLocation.Default);
				// Caches again after showing so a later call has an interstitial ready.
				Chartboost.cacheInterstitial(CBLocation.Default);
			}
			else
			{
				Chartboost.cacheInterstitial(CBLocation.Default);
			}

		}

	}

	public void Vibrations()
	{
		Handheld.Vibrate();
	}
	public void LevelComplete()
	{
		StartCoroutine(onwinpanel());
	}
	IEnumerator onwinpanel()
	{
		yield return new WaitForSeconds(4.5f);
		winpanel.SetActive(true);
		if (AudioManager.instance)
		{

			AudioManager.instance.Play("LevelCom");
			instance.Vibrations();

		}
		// Runs 4.5 s after LevelComplete, so the ad comes a second after the panel.
		insertTimeCount = 1;
	}
	public void playerfail()
	{
		StartCoroutine(onlosspanel());
	}
	IEnumerator onlosspanel()
	{
		yield return new WaitForSeconds(3);
		if (AudioManager.instance)
		{

			AudioManager.instance.Play("LevelFail");
			instance.Vibrations();

		}
		losspanel.SetActive(true);
		insertTimeCount = 1;
	}
}
