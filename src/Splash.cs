/*
 * Shows the splash scene for a set delay, then loads the scene at build index 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    [SerializeField] 
    private float _splashTime = 3f;
    
    /// <summary>
    /// Unity runs Start as a coroutine because it returns IEnumerator.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(_splashTime);
        SceneManager.LoadSceneAsync(1);
    }
}
