/*
 * Quits the application half a second after this object starts; Unity runs a Start that returns
 * IEnumerator as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Exit : MonoBehaviour {

	IEnumerator Start ()
    {
        yield return new WaitForSeconds(0.5f);
        Application.Quit();
	}
}
