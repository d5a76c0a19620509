using UnityEngine;
using System.Collections;

public class LightBlink : MonoBehaviour {


	// Use this for initialization
	void Start () {
		StartCoroutine(lightBlink());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator lightBlink()
	{
		// The sprite alternates between transparent and opaque every 0.5 s. Each cycle starts a
		// fresh coroutine, so blinking runs while the object is active.
		gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0f);
		yield return new WaitForSeconds(0.5f);
		gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,1f);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(lightBlink());
	}
}
