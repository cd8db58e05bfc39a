/*
 * Runs a main menu: it shows the menu, schedules an ad, opens the shop after a one-second loading
 * panel, and loads a scene chosen from the saved "level" value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelloder : MonoBehaviour
{
    public GameObject loading;
    public GameObject shop;
    public GameObject menu;

    void Start()
    {
        menu.SetActive(true);
        loading.SetActive(false);
        shop.SetActive(false);
        // The ad is shown after 1 second if isshowjk is set, otherwise after 3.5 seconds.
        if (ADManager._instance.isshowjk)
        {
            Invoke("showad", 1f);
        }
        else
        {
            Invoke("showad", 3.5f);
        }
       
    }

    public void shopPanel()
{
        StartCoroutine(PlayerShop());


    }


    public void showad()
    {
        ADManager._instance.showInsert();
    }

    IEnumerator PlayerShop()
    {

        loading.SetActive(true);
        yield return new WaitForSeconds(1f);
        loading.SetActive(false);
        shop.SetActive(true);
    }

    public void PlayGame()
    {
        loading.SetActive(true);
        if (PlayerPrefs.GetInt("level") >= 5)
        {
            // Integer Random.Range excludes 5, so level 5 and above loads a random scene index
            // from 1 to 4.
            SceneManager.LoadScene(Random.Range(1, 5));
        }
        else
        {
            if (PlayerPrefs.GetInt("level") == 0)
            {
                // An unset or zero "level" becomes 1, so a fresh save loads scene 1, not index 0.
                PlayerPrefs.SetInt("level", 1);
            }
            SceneManager.LoadScene(PlayerPrefs.GetInt("level", 1));
        }
            
       
    }
   

    
       
   
}
