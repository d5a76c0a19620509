/*
 * Each hit by an object tagged Bullet lowers the shared damage value, redraws the fill bar's
 * clipped width from it, and ends the game once it drops below 0.01.
 */
using UnityEngine;

public class BulletCheck : MonoBehaviour {

	public GameObject fill;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col) {

		if (col.transform.tag == "Bullet") {

			GameManager.Instance.damage -= 0.004f;

			// The bar's width equals damage, so it shrinks by 0.004 per hit.
			fill.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0,0,GameManager.Instance.damage,1);

			if(GameManager.Instance.damage<0.01f)
			{
				GameObject.Find ("goatSound").GetComponent<AudioSource>().Play ();
				GameOver.game_Over = true;
			}
		}
	}
}
