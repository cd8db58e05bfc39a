/*
 * Turns on winFX when a Player-tagged collider enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class winloss : MonoBehaviour
{
	public GameObject winFX;

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			winFX.SetActive(true);
		}
	}
}
