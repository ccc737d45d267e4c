/*
 * Moves this object's x back and forth between 0 and 2.5 each frame. It moves fast while the
 * shared static shake flag is set and slowly otherwise, and a coroutine clears the flag half a
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static bool shake=false;
    

    void Start()
    {
        shake = false;
        
    }

    void Update()
    {
        if (shake == true)
        {
            // PingPong repeats every 5 units of its input, so at 15 one sweep takes about 0.33 s,
            // against about 4.2 s at 1.2 below.
            transform.position = new Vector3(Mathf.PingPong(Time.time * 15, 2.5f), transform.position.y, transform.position.z);
            StartCoroutine(EndShake());

        }
        else if (shake == false)
        {
            transform.position = new Vector3(Mathf.PingPong(Time.time * 1.2f, 2.5f), transform.position.y, transform.position.z);
            shake = false;
        }
    }

    IEnumerator EndShake()
    {
        yield return new WaitForSeconds(.5f);
        shake = false;

    }

}
