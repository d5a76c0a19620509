/*
 * Destroys its game object 3.5 seconds after the component starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Killed : MonoBehaviour
{
    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(3.5f);
        Destroy(gameObject);
    }
}
