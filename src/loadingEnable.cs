/*
 * Hides its GameObject two seconds after Start, through a named Invoke.
 */
using UnityEngine;

public class loadingEnable : MonoBehaviour
{
    void Start()
    {
        Invoke("dispear",2f);
    }


    void dispear()
    {
        this.gameObject.SetActive(false);
    }
}
