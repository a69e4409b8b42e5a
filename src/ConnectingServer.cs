/*
 * Cycles three loading images while this object is enabled. A coroutine advances a counter each
 * frame and shows one image per unit of it, then starts a fresh pass after three units; disabling
 * the object stops the cycle.
 */
using System.Collections;
using UnityEngine;

public class ConnectingServer : MonoBehaviour {

	public GameObject[] Loading_Images;

	void OnEnable () {

		StartCoroutine(Loading_Animation());

	}

	void OnDisable () {
		StopAllCoroutines();
	}

	IEnumerator Loading_Animation () {
		float i = 0;

		while(i < 3){
			// At 2.3 units per second, one full pass of three units takes about 1.3 seconds.
			i += Time.deltaTime * 2.3f;

			if(i > 0 && i < 1){

				Enable_(0);

			}else if(i > 0.9f && i < 2){

				Enable_(1);

			}else if(i > 1.9f && i < 3){

				Enable_(2);

			}

			yield return new WaitForSeconds(0);
		}
		// restart coroutine
		StartCoroutine(Loading_Animation());

	}

	void Enable_ (int c_img) {

		for (int i = 0; i < Loading_Images.Length; i++) {

			if (i == c_img) {
				Loading_Images [c_img].SetActive (true);
			} else {
				Loading_Images [i].SetActive (false);
			}

		}

	}
}
