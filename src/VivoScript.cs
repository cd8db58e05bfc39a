using UnityEngine;

public class VivoScript : MonoBehaviour
{

    //显示的层和显示的按钮
    public GameObject gamecenterLayer, btn1, btn2;



    void Start()
    {
        int day;
        day = System.DateTime.Now.Day;

        // Only the day of the month is stored, so the same day number in a later month also counts
        // as already claimed.
        var recourdday = PlayerPrefs.GetInt("vivo_gamecenter_day", 0);
        print("=======recourdday:" + recourdday);
        if (day == recourdday)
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

            int day = System.DateTime.Now.Day;

            PlayerPrefs.SetInt("vivo_gamecenter_day", day);
        });
    }
}
