/*
 * Removes the parent object when a Player-tagged collider enters this trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUp : MonoBehaviour
{
	Rigidbody rb;

	void Start()
    {
		rb = GetComponent<Rigidbody>();
	}

	void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.tag=="Player")
        {
			// Destroys the parent, so this object and its siblings go with it.
			Destroy(transform.parent.gameObject);
        }
    }
	IEnumerator CashWait()
	{
		Debug.Log("before");

		yield return new WaitForSeconds(1);
		Debug.Log("after");

	}

}
