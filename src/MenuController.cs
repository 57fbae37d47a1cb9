/*
 * Loads the isb_Game scene when the login click handler runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public void LoginClick()
    {
        SceneManager.LoadScene("isb_Game");
    }

}
