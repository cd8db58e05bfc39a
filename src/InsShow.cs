/*
 * Asks the shared ADManager instance for interstitial and banner ads when its GameObject is
 * enabled or disabled. OnEnable may request an interstitial at once or after DelayTime seconds,
 * and may request a banner; OnDisable may request an interstitial. ADManager._instance must
 * already be set, and ADManager's own checks decide whether an ad appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

[DisallowMultipleComponent]
public class InsShow : MonoBehaviour
{
    
    [Header("OnEnable相关：")]
    
    [Tooltip("若 'ShowOnEnable' 设为 'True' ，则在OnEnable时会调用Insert广告.")]
    public bool ShowOnEnable;

    [Tooltip("若 'RefreshBanner' 设为 'True' ，则在OnEnable时会调用Banner广告(可以达成刷新Banner的目的).")]
    public bool RefreshBanner;

    [Tooltip("若 'IsDelay' 设为 'True' ，则在OnEnable调用Insert广告时会延迟 'DelayTime' 秒.")]
    public bool IsDelay;
    [Tooltip("在启用 'IsDelay' 后，延迟调用Insert广告的时间等同于该属性的值.")]
    [Range(0.1f, 2f)]
    public float DelayTime = 0.1f;


    [Header("OnDisable相关：")]
    
    [Tooltip("若 'ShowOnDisable' 设为 'True' ，则在OnDisable时会调用Insert广告.")]
    public bool ShowOnDisable;

    void OnEnable()
    {
        if (ShowOnEnable)
        {
            
            Debug.Log("****** Enable ShowIns --- Scene: " + SceneManager.GetActiveScene().name
                + " - GameObject: " + gameObject.name + " ******");
            if (IsDelay) 
            {
                // If the object is disabled before the delay ends, the coroutine stops and no
                // interstitial is requested.
                StartCoroutine(DelayIns());
            } 
            else 
            {
                ShowInsert();
            }
        }
        if (RefreshBanner)
        {
            
            Debug.Log("****** Enable RefreshBanner --- Scene: " + SceneManager.GetActiveScene().name
                + " - GameObject: " + gameObject.name + " ******");
            ShowBanner();
        }
    }

    IEnumerator DelayIns()
    {
        // Realtime waiting ignores Time.timeScale, so the delay still ends while the game is
        // paused.
        yield return new WaitForSecondsRealtime(DelayTime);
        ShowInsert();
    }

    void OnDisable()
    {
        if (ShowOnDisable)
        {
            Debug.Log("****** Disable ShowIns --- Scene: " + SceneManager.GetActiveScene().name + " - GameObject: " + gameObject.name + " ******");
            ShowInsert();
        }
    }

    void ShowInsert()
    {
        ADManager._instance.showInsert();
    }

    void ShowBanner() 
    {
        ADManager._instance.showBanner();
    }
}
