/*
 * Singleton MonoBehaviour that forwards ad, exit, toast and other requests to static methods of
 * the Android Java class named by calssl, and takes results back through its public methods. Awake
 * picks the instance and sets isGuoNei from Locale_area; Start then reads ggtype from the Android
 * activity, derives the interstitial cooldown, finds the test UI under Canvas1 and shows a banner.
 * Update drives the banner refresh, the overseas automatic interstitial, the cooldown countdown
 * and setTimeOut callbacks. Rewarded video keeps one pending request at a time in action, falsecb,
 * adcallback and ADIndex, which the onVideo methods read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class ADManager : MonoBehaviour
{
    [HideInInspector]
    public string calssl = "com.game.common.UnityMainActivity";

    public enum gnhw
    {
        EN = 0,
        CN = 1
    }
    [Tooltip("勾选每次都会清除数据，单次清除可选择菜单里的SDKTool,清除")]
    public bool cleanData = false;
    [Tooltip("广告策略，海外版会自动设置固定3")]
    public int ggtype = 0;

    [Tooltip("是否开启自动弹插屏")]
    public bool hasInsert_Seconds = true;
    [Tooltip("自动弹插屏的间隔设置秒")]
    public int hasInsert_Seconds_time = 30;
    [HideInInspector]
    public int startAdtime = 0;

    [Tooltip("国家地区，cn：国内，en：海外")]
    public gnhw Locale_area = gnhw.EN;
    [HideInInspector]
    public bool isGuoNei = false;
    /// <summary>
    /// Set by the first Awake; other scripts reach the manager only through this field, so it must
    /// be set before they call.
    /// </summary>
    public static ADManager _instance;

    private Action action;
    private Action falsecb;

    private float bannertime = 15f;
    private float inserttime = 60f;

    /// <summary>
    /// Seconds left before showInsert will call the native side again; Update counts it down and
    /// each shown request resets it to insertTimeLimit.
    /// </summary>
    private float insertTimeCount = 0;
    private int insertTimeLimit = 0;
    private void Awake()
    {
        print("===awake==");
        // The first instance keeps _instance; a later copy destroys its own GameObject.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        // isGuoNei must be set here, before Start, because getGGType reads it.
        if (Locale_area == gnhw.EN)
        {
            isGuoNei = false;
        }
        else if (Locale_area == gnhw.CN)
        {
            isGuoNei = true;
        }
       
    }

    private GameObject logoimg;
    private float bannercount;
    private float insertcount;
    private GameObject insertobj;
    private GameObject bannerobj;
    private GameObject videoobj;
    private GameObject entergameCenter;
    public bool isshowjk = false;
    private void Start()
    {
        print("===Start==");
        // Replaces the inspector value with the Android result, or with 3 when not domestic.
        ggtype = getGGType();


        // Maps ggtype to the cooldown in seconds: 1 gives 60, 2 gives 20, 3 gives 1; any other
        // value leaves 0, so no cooldown applies.
        if (ggtype == 1)
        {
            insertTimeLimit = 60;
        }
        else if (ggtype == 2)
        {
            insertTimeLimit = 20;
        }
        else if (ggtype == 3)
        {
            insertTimeLimit = 1;
        }

        // These child paths must exist under this object, or Find returns null and the chained
        // calls throw.
        logoimg = transform.Find("Canvas1").Find("Image").gameObject;

        insertobj = transform.Find("Canvas1").Find("ADTest").Find("InsertTest").gameObject;

        bannerobj = transform.Find("Canvas1").Find("ADTest").Find("bannerTest").gameObject;

        videoobj = transform.Find("Canvas1").Find("ADTest").Find("videoTest").gameObject;

        entergameCenter = transform.Find("Canvas1").Find("ADTest").Find("gameCenterDialog").gameObject;

        var height = bannerobj.GetComponent<RectTransform>().rect.height;
        // Puts the banner centre at y equal to half its rect height, keeping x and z; a 100-tall
        // rect goes to y 50.
        bannerobj.transform.position = new Vector3(bannerobj.transform.position.x, 0 + height / 2, bannerobj.transform.position.z);

        // Only the domestic path shows the logo; logo() hides it 2.5 seconds later and sets
        // isshowjk.
        if (isGuoNei)
        {
            logoimg.SetActive(true);
            Invoke("logo", 2.5f);
        }
        else
        {
            logoimg.SetActive(false);
        }

        showBanner();
    }

    Dictionary<Action, float> times = new Dictionary<Action, float>();
    /// <summary>
    /// Runs acb once after time seconds of unscaled time. Dictionary.Add throws ArgumentException
    /// if the same delegate is already pending.
    /// </summary>
    public void setTimeOut(Action acb, float time)
    {
        times.Add(acb, time);
    }

    void logo()
    {
        logoimg.SetActive(false);
        isshowjk = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Every timer here uses unscaled time, so it keeps running while Time.timeScale is 0.
        if (insertTimeCount > 0)
        {
            insertTimeCount -= Time.unscaledDeltaTime;
        }

        bannercount += Time.unscaledDeltaTime;
        if (bannercount >= bannertime)
        {
            bannercount = 0;
            showBanner();
        }

        // The automatic interstitial runs only overseas, every 60 seconds of inserttime, and still
        // passes through showInsert's checks.
        if (!isGuoNei)
        {
            if (hasInsert_Seconds)
            {
                insertcount += Time.unscaledDeltaTime;
                if (insertcount >= inserttime)
                {
                    insertcount = 0;
                    showInsert();
                }
            }
        }

        // The keys are copied so entries can be removed, and callbacks can call setTimeOut, during
        // the loop. An entry is removed before its callback runs, so the callback can add it again.
        List<Action> keys = new List<Action>(times.Keys);
        for (int j = 0; j < keys.Count; j++)
        {
            Action key = keys[j];
            // Example: with 0.5 seconds left and a 0.6-second frame the value reaches -0.1, so the
            // entry is removed and its callback runs this frame.
            times[key] = times[key] - Time.unscaledDeltaTime;
            if (times[key] <= 0)
            {
                times.Remove(key);
                key.Invoke();
            }
        }
    }

    Action gamecentercb;
    public void enterVivoGameCenter(Action succcb)
    {
        // Replaces any earlier callback; enterVivoGameCenterSucccess runs it and leaves it stored,
        // so a repeated success call runs it again.
        gamecentercb = succcb;
        AndroidJavaClass unityPlayer = new AndroidJavaClass(calssl);
        unityPlayer.CallStatic("enterVivoGameCenter");
    }
    public void enterVivoGameCenterSucccess()
    {
        if (gamecentercb != null)
        {
            gamecentercb();
        }
    }

    public void showInsert()
    {
        // Checks run in order: the no-ads flag, ggtype 0, then the cooldown; only a request
        // passing all three restarts the cooldown. With ggtype 2, a call 5 seconds after a shown
        // one is refused with 15 seconds left.
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            return;
        }
        if (ggtype == 0)
        {
            print("==ggtype == 0==");
            return;
        }
        if (insertTimeCount > 0)
        {
            print("==插屏间隔未到==" + insertTimeCount);
            return;
        }
        insertTimeCount = insertTimeLimit;

        print("==showInsert==");
        AndroidJavaClass unityPlayer = new AndroidJavaClass(calssl);
        unityPlayer.CallStatic("showInsert");
    }

    public void showBanner()
    {
        // Banners have no cooldown; Update calls this every 15 seconds.
        if (ggtype == 0)
        {
            print("==ggtype=0=");
            return;
        }

        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            return;
        }
        print("==showBanner==");
        AndroidJavaClass unityPlayer = new AndroidJavaClass(calssl);
        unityPlayer.CallStatic("showBanner");
    }


    ADCallback adcallback;
    private int ADIndex;
    public void showVideo(ADCallback adc, int index)
    {
        // Clearing action makes onVideoComplete use the ADCallback path, and clearing falsecb keeps
        // an earlier Action overload call's failure callback out of this video's answers.
        action = null;
        falsecb = null;
        print("==showVideo==");

        ADIndex = index;

        adcallback = adc;

        // With ggtype 0 or the no-ads flag, onVideoComplete runs at once, so the reward is given
        // without any video.
        if (ggtype == 0)
        {
            print("==ggtype=0=");
            onVideoComplete();
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        AndroidJavaClass unityPlayer = new AndroidJavaClass(calssl);
        unityPlayer.CallStatic("showVideo");


    }

    public void yizc()
    {
        print("==yszc==");
        AndroidJavaClass unityPlayer = new AndroidJavaClass(calssl);
        unityPlayer.CallStatic("yszc");
    }
    public void more()
    {
        print("==more==");
        AndroidJavaClass unityPlayer = new AndroidJavaClass(calssl);
        unityPlayer.CallStatic("more");
    }


    Action exitcb;
    public void showVideo(Action action1, Action falsecb = null)
    {
        // Clearing adcallback keeps an earlier ADCallback overload call out of this video's answers.
        action = action1;
        // onVideoComplete runs action1, while a failure or early close runs falsecb. A later
        // showVideo call before the result replaces these callbacks.
        adcallback = null;
        this.falsecb = falsecb;
        if (ggtype == 0)
        {
            onVideoComplete();
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        print("==showVideo==");
        AndroidJavaClass unityPlayer = new AndroidJavaClass(calssl);
        unityPlayer.CallStatic("showVideo");
    }
    /// <summary>
    /// 单机游戏退出游戏
    /// </summary>
    public void unityExitGame()
    {
        print("==unityExitGame==");
        // Runs only the callback last passed to reigstExitCb, if any.
        if (exitcb != null)
        {
            exitcb();
        }
    }

    public void reigstExitCb(Action ecb)
    {
        exitcb = ecb;
    }

    public void exitGame()
    {
        // Requests an interstitial first, under its usual checks, then asks the native side to
        // exit.
        showInsert();
        AndroidJavaClass unityPlayer = new AndroidJavaClass(calssl);
        unityPlayer.CallStatic("exitGame");
    }


    public int getGGType()
    {

        // Reads the value from the current Unity activity instance rather than from calssl; this
        // works only in an Android player.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ggtype = jo.Call<int>("getGGtype");
            }
        }


        // Overseas always uses 3, whatever the activity returns.
        if (!isGuoNei)
        {
            ggtype = 3;
        }

        print("==ggtype==" + ggtype);

        return ggtype;
    }


    public void androidToast(string str)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass(calssl);
        unityPlayer.CallStatic("androidToast", str);
    }

    Action acbb;

    private float timet;

    public void onVideoComplete()
    {
        // GameObject.Find sees only active objects, so without an active object named ADManager
        // the result is dropped with no reward and no toast.
        if (GameObject.Find("ADManager") == null)
        {
            print("ADManager");
            return;
        }
        print("==onVideoComplete==");
        // action wins over adcallback; each showVideo overload clears the other's callback, so
        // only one of them fires.
        if (action != null)
        {

            action();
        }
        else if (adcallback != null)
        {
            adcallback.onVideoComplete(ADIndex);
        }

        if (isGuoNei)
        {
            androidToast("成功获得奖励");
        }
        else
        {
            androidToast("Reward for success");
        }
    }

    public void onVideoFailed()
    {
        print("==onVideoFailed==");

        // Failure and close both notify adcallback and falsecb, so an Action caller cannot tell
        // them apart.
        if (adcallback != null)
        {
            adcallback.onVideoFailed(ADIndex);
        }
        if (falsecb != null)
        {
            falsecb();
        }
        if (isGuoNei)
        {
            androidToast("暂时无广告");
        }
        else
        {
            androidToast("No advertising for the time being");
        }
    }

    int lianxfailedtime = 0;
    public void onVideoClose()
    {
        print("==onVideoClose==");

        if (adcallback != null)
        {
            adcallback.onVideoClose(ADIndex);
        }
        if (falsecb != null)
        {
            falsecb();
        }
        if (isGuoNei)
        {
            androidToast("未观看完整视频无法获得奖励");
        }
        else
        {
            androidToast("No reward for not watching full video");
        }
    }

    public void onVideoShow()
    {
        print("==onVideoShow==");
        // Only the ADCallback path hears of the show; the Action overload gets nothing here.
        if (adcallback != null)
        {
            adcallback.onVideoShow(ADIndex);
        }
        if (isGuoNei)
        {
            androidToast("观看完整视频可获得奖励");
        }
        else
        {
            androidToast("Watch the full video for a reward");
        }
    }
}
