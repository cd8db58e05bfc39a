using UnityEngine;

/// <summary>
/// 更多游戏
/// </summary>
public class MoreScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // More-games is offered only in the domestic region. This relies on ADManager having run
        // Awake first.
        if (!ADManager._instance.isGuoNei)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void clickMore()
    {
        ADManager._instance.more();
    }
}
