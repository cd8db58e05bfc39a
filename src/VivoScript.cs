using UnityEngine;

public class VivoScript : MonoBehaviour
{

    //显示的层和显示的按钮
    public GameObject gamecenterLayer, btn1, btn2;



    void Start()
    {
        int day;
        day = (int)(System.DateTime.Now - System.DateTime.MinValue).TotalDays;

        // The day is stored as a count of days since year 1, so only the same date counts as
        // already claimed.
        var recordday = PlayerPrefs.GetInt("vivo_gamecenter_day", 0);
        print("=======recordday:" + recordday);
        if (day == recordday)
        {
            btn1.SetActive(false);
        }
        else
        {
            btn1.SetActive(true);
        }
    }

    public void clickbtn()
    {
        gamecenterLayer.SetActive(true);
    }

    public void open()
    {
        // The reward and the stored day are applied only when the Android side reports success.
        ADManager._instance.enterVivoGameCenter(() =>
        {
            print(" == enter==");
            btn1.SetActive(false);
            btn2.SetActive(false);
            ADManager._instance.androidToast("恭喜获得奖励");

            int day = (int)(System.DateTime.Now - System.DateTime.MinValue).TotalDays;

            PlayerPrefs.SetInt("vivo_gamecenter_day", day);
        });
    }
}
