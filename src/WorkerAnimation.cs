/*
 * Spawns a worker sprite from Resources under this object and drives its Animator bools for
 * working and learning. ShowWorker must run first, since the working calls use the animator it
 * sets. The learning coroutines instead wait until it exists. When animationName is "body", an
 * extra effect object appears while working.
 */
using UnityEngine;
using System.Collections;

public class WorkerAnimation : MonoBehaviour {

	public bool flipX;
	public string animationName;
	public int orderInLayer;

	private bool isSpecialAnim = false;
	private GameObject objHolder = null;
	private Animator animator = null;
	private GameObject effectHolder = null;

	private string learnAnimationName = "learn";

	private GameObject objH2;

	private void Start() {
		// Set once here, so later changes to animationName don't change whether the effect is
		// spawned.
		isSpecialAnim = animationName == "body";
	}

	public void ShowWorker() {
		if(objHolder!=null) return;
		objHolder = (GameObject)Instantiate(Resources.Load("Animations/Worker animation"),transform);
		SpriteRenderer sr = objHolder.GetComponent<SpriteRenderer>();
		sr.flipX = flipX;
		sr.sortingOrder = orderInLayer;
		animator = objHolder.GetComponent<Animator>();
		// The book child matches the flip direction and is shown only while learning.
		objH2 = flipX ? objHolder.transform.Find("BookFlipped").gameObject : objHolder.transform.Find("Book").gameObject;
	}

	public void HideWorker() {
		Destroy(objHolder);
		objHolder = null;
		if(isSpecialAnim) {
			Destroy(effectHolder);
			effectHolder = null;
		}
	}

	public void StartWorkingAnimation() {
		animator.SetBool(animationName, true);
		// Unity treats a destroyed object as null, so stopping and then starting again spawns a
		// fresh effect.
		if(isSpecialAnim && effectHolder==null) {
			effectHolder = (GameObject)Instantiate(Resources.Load("Animations/Car body"),transform);
		}
	}

	public void StopWorkingAnimation() {
		animator.SetBool(animationName, false);
		if(effectHolder) {
			Destroy(effectHolder);
		}
	}

	public IEnumerator StartLearningAnimation() {
		// Lets the coroutine start before ShowWorker; it checks again each frame.
		while(animator == null) {
			yield return null;
		}
		StopWorkingAnimation();
		objH2.SetActive(true);
		animator.SetBool(learnAnimationName, true);
	}

	public IEnumerator StopLearningAnimation() {
		while(animator == null) {
			yield return null;
		}
		objH2.SetActive(false);
		animator.SetBool(learnAnimationName, false);
	}
}
