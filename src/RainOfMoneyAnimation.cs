/*
 * Plays a falling-money effect on a UI canvas. Play loads the "Money" prefab once, starts the
 * spawning loop and sets a timer that clears isPlaying after the given seconds. Each spawned piece
 * gets its own Move coroutine, which pulls it down until it drops below -yDispawn and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainOfMoneyAnimation : Singleton<RainOfMoneyAnimation> {

    private float minLocalScale = 0.75f;
    private float maxLocalScale = 1;
    private float spawnOfMoneyMinTime = 75;
    private float spawnOfMoneyMaxTime = 85;
    private float intervalSpawn = 0.05f;
    private float yDispawn = 375;
    private float minX = -500;
    private float xDispawn = 150;
    private float xSpawn=180;
    private float speedDispawn = 1.25f;
    private float waitForTextureChange = 0.4f;

    public void Play(float seconds) 
    {
        if (rainElement == null)
        {
            this.rainElement = (GameObject)Resources.Load("Money");
        }
        StartCoroutine(StartRain());
        StartCoroutine(Stop(seconds));
    }

    private GameObject rainElement;
    private bool isPlaying;
    private float maxX;
    private static bool firstObject;
    
    private void Start()
    {
        if (firstObject == false)
        {
            DontDestroyOnLoad(transform.parent.gameObject);
            // Narrows the spawn band from the left by xDispawn scaled by the aspect value. With an
            // aspect value of 0, minX becomes -350 and maxX becomes 530, so each sweep spawns at
            // -350, -170, 10, 190 and 370.
            minX += xDispawn * (1 - TransformWorldPositionToRectTransformPosition.Instance.aspectDiffrence);
            maxX = -minX + xSpawn;
            firstObject = true;
        }
        else 
        {
            // firstObject is static, so any later copy removes its own parent and only the first
            // one persists across scenes.
            Destroy(transform.parent.gameObject);
        }
    }

    IEnumerator Move(RectTransform rectTransform, float speed) 
    {
        while (rectTransform.anchoredPosition.y > -yDispawn)
        {
            rectTransform.anchoredPosition -= new Vector2(0, Time.deltaTime * speed);
            if (!isPlaying) 
            {
                // Once stopped, each piece gains 1.25 speed per frame, so the remaining money
                // clears out quickly.
                speed += speedDispawn;
            }
            yield return null;
        }
        Destroy(rectTransform.gameObject);
    }

    public IEnumerator Stop(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        this.isPlaying = false;
    }

    IEnumerator StartRain() 
    {
        isPlaying = true;
        // isPlaying is checked only between sweeps, so a sweep already under way still finishes
        // after Stop.
        while (isPlaying)
        {
            for (float i = minX; i < maxX; i += xSpawn)
            {
                GameObject rainSingle = Instantiate(rainElement, transform);
                // The integer Range excludes its maximum, so the new piece never stays as the last
                // sibling.
                rainSingle.transform.SetSiblingIndex(UnityEngine.Random.Range(0, transform.childCount-1));
                RectTransform rainSingleRectTransform = rainSingle.GetComponent<RectTransform>();


                rainSingleRectTransform.anchoredPosition = new Vector2(i, yDispawn);

                float randomLocalScale = UnityEngine.Random.Range(minLocalScale, maxLocalScale);

                rainSingleRectTransform.localScale = new Vector3(randomLocalScale, randomLocalScale, 1);
                
                StartCoroutine(Move(rainSingleRectTransform, UnityEngine.Random.Range(spawnOfMoneyMinTime, spawnOfMoneyMaxTime)));
                yield return new WaitForSeconds(intervalSpawn);
            }

            yield return new WaitForSeconds(waitForTextureChange);
        }
    }

}
