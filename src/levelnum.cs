using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class levelnum : MonoBehaviour
{
	public Text levelnum1;
	public Text levelnum2;
	
	
	void Update()
    {
		// Read every frame; an unset level shows 0, with 1 as the next.
		levelnum1.text = PlayerPrefs.GetInt("level").ToString();
		levelnum2.text = (PlayerPrefs.GetInt("level")+1).ToString();
	}
}
