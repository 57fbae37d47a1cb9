/*
 * Animates a character: Walk loads an animation prefab from Resources as a child, then starts a
 * loop that waits a random 2 to 5.5 seconds and usually fires the wave trigger. IsVisible reports
 * whether that prefab has been loaded.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(SpriteRenderer))]
public class Sheikh : Singleton<Sheikh> {
    private Animator animator;
    public Transform[] path;
    private string walkTrigger = "walk";
    private string currentTrigger;
    private string lastTrigger;
    private float walkSpeed = 0.45f, stopChance = 0.7f, waveChance = 0.9f, minWaveDelay = 2f, maxWaveDelay = 5.5f, stepDuration = 2.8f, turnDuration = 2.8f, pauseDuration = 4.2f;
    private bool isStopped;
    private int pathIndex;

    public void Walk() {
        if(animator == null) {
            GameObject a = Instantiate(Resources.Load("Animations/Sheikh animation"), transform) as GameObject;
            animator = a.GetComponent<Animator>();
        }
        // Each call starts another independent loop, even when the animator already exists.
        StartCoroutine(WaveOrStop(Random.Range(minWaveDelay, maxWaveDelay)));
    }

    public bool IsVisible() {
        return animator != null;
    }

    private IEnumerator WaveOrStop(float delay) {
        yield return new WaitForSeconds(delay);
        // With waveChance at 0.9, about nine in ten waits end in a wave.
        if(Random.Range(0f, 1f) < waveChance) {
            animator.SetTrigger("Hey");
        }
        StartCoroutine(WaveOrStop(Random.Range(minWaveDelay, maxWaveDelay)));
    }
}
