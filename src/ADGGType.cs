/*
 * Shortly after enabling, hides this object if ADManager ggtype is 0.
 */
using UnityEngine;

public class ADGGType : MonoBehaviour
{
	private void OnEnable()
	{
		Invoke("iv",0.01f);
	}

	void iv()
	{
		if (ADManager._instance.ggtype==0)
		{
			gameObject.SetActive(false);
		}
	}
}
