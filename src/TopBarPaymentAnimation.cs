using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public enum AnimationSprite
{
    Money,
    Crystals,
    Fans,
    CarMaticLogo,
    LevelUpStar,
}


public class TopBarPaymentAnimation : Singleton<TopBarPaymentAnimation>
{
    public GameObject topBar;  //Use for animate sprites to panel in top bar
    public GameObject panels;
    public GameObject menu;

    private Transform moneyGUI;
    private Transform crystalsGUI;
    private Transform fansGUI;

    public int numberOfSprites = 10;
    public float timeBetweenInstances = 0.2f;
    public float speed = 0.5f;


    Camera cam;

    private void Start()
    {
        cam = Camera.main;
        moneyGUI = topBar.transform.Find("Money container/Money");
        crystalsGUI = topBar.transform.Find("Crystals container/Crystals");
        fansGUI = topBar.transform.Find("Fans container/Fans");
    }

    public void PanelsOnTop()
    {
        topBar.transform.SetAsFirstSibling();
        panels.transform.SetAsLastSibling();
        // Puts the menu just below the panels, which are last and so drawn in front.
        menu.transform.SetSiblingIndex(panels.transform.GetSiblingIndex() - 1);

    }

    public void TopBarOnTop()
    {
        topBar.transform.SetAsLastSibling();
        panels.transform.SetAsFirstSibling();
        menu.transform.SetAsFirstSibling();

    }


    /// <summary>Animate move sprites from position to top bar</summary>
    /// <param name="pos">Position where generate sprites</param>
    /// <param name="coins">Animation Sprite (Money, Crystals, Fans)</param>
    public void Show(Vector3 pos, AnimationSprite coins)
    {
        // Temporary anchor for the position; Show destroys it when the spawning ends.
        GameObject temporary = new GameObject();
        temporary.transform.position = pos;
        StartCoroutine(Show(temporary, coins, true, true, false));
    }


    /// <summary>Animation of sprites generate in position as coins and destroy the position object</summary>
    /// <param name="position">Position where generate sprites</param>
    /// <param name="coins">Animation Sprite (Money, Crystals, Fans)</param>
    /// <param name="destroyPositionObject">Destroy position object at the end of animation</param>
    /// <param name="convertPositionToPointer">Convert the world position to a screen position</param>
    public IEnumerator Show(GameObject position, AnimationSprite coins, bool destroyPositionObject, bool showOnDown, bool convertPositionToPointer = true)
    {

        // While the offline income panel is shown no sprites are spawned, but the position object
        // is still destroyed when asked, so nothing is left behind.
        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.OfflineIncome))
        {
            if (destroyPositionObject)
                Destroy(position);

            yield break;
        }

        Vector3 finalPos = position.transform.position;

        if (convertPositionToPointer)
            finalPos = cam.WorldToScreenPoint(finalPos);

        for (int i = 0; i < numberOfSprites; i++)
        {
            // The prefab is loaded by name, so each enum value needs a "Sprites/<value> sprite"
            // resource; one without it makes the cast or GetComponent fail.
            RectTransform instance = ((GameObject)Instantiate(
                Resources.Load("Sprites/" + coins + " sprite"),
                transform.root)).GetComponent<RectTransform>();

            instance.position = finalPos;

            Vector2 to = moneyGUI.position;

            // Only Crystals and Fans change the target; every other value, including CarMaticLogo
            // and LevelUpStar, flies to the money counter.
            switch (coins)
            {
                case AnimationSprite.Crystals: to = crystalsGUI.position; break;
                case AnimationSprite.Fans: to = fansGUI.position; break;
            } 


            StartCoroutine(Move(instance, to));

            // Sprites start one after another, so with 10 sprites at 0.2 s the last starts 2 s
            // after the first.
            yield return new WaitForSeconds(timeBetweenInstances);
        }


        if (destroyPositionObject)
            Destroy(position);
    }


    private IEnumerator Move(RectTransform instance, Vector2 to)
    {
        Vector2 from = instance.position;
        float i = 0;
        
        while (i <= 1)
        {
            instance.position = Vector2.Lerp(from, to, i);
            yield return null;
            // The lerp factor grows by speed per second, so at 0.5 each flight lasts about 2 s;
            // speed 0 or less never ends the loop.
            i += Time.deltaTime * speed;
        }
        Destroy(instance.gameObject);
    }
}
