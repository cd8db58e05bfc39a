/*
 * Logs the object's name and an OnEnable count shared by all instances, optionally deferred 0.01
 * seconds.
 */
using UnityEngine;

public class InertEnable : MonoBehaviour
{
    public bool isdelay;

    static int enableCount;

    private void OnEnable()
    {
        enableCount++;
        if (isdelay)
        {
            Invoke("iv",0.01f);
        }
        else
        {
            iv();
        }
       
    }

    void iv()
    {
        print(this.gameObject.name + "==onenable"+enableCount);
    }
}
