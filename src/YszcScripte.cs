using UnityEngine;

public class YszcScripte : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The privacy page button is shown only in the domestic region.
        if (!ADManager._instance.isGuoNei)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void clickMore()
    {
        ADManager._instance.yizc();
    }
}
