/*
 * Switches two loading overlays on and off and sets the rotate component's speed when the light
 * overlay is shown; GotoMenu and the skip button both load the menu scene.
 */
using UnityEngine;

public class LoadingManager : MonoBase
{
    public GameObject light;
    public GameObject full;
    public Rotate rotate;
    // Use this for initialization
    void Start()
    {
        
    }

    public void ShowLight()
    {
        light.SetActive(true);
        Action();
    }

    public void ShowFull()
    {
        full.SetActive(true);
    }


    public void HideLight()
    {
        light.SetActive(false);
    }

    public void Action()
    {
        // HideLight leaves this speed as it is.
        rotate.speed = 0.5f;
    }

    public void GotoMenu()
    {
        Application.LoadLevel("MenuScene");
    }

    public void OnClickSkip()
    {
        Application.LoadLevel("MenuScene");
    }
}
