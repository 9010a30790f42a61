/*
 * On start, shows a "to be continued" popup whose confirm and cancel callbacks both load the map
 * scene.
 */
using Torronor;
using UnityEngine;

public class EndGokuManager : MonoBase
{
    private void Start()
    {
        SingletonGame<PopupConfirm>.Instance.Show("Tobe Continued...", "Calot is injured and recovering in the medical machine, he will be back soon!", delegate
            {
                Application.LoadLevel("MapScene");
            }, delegate { Application.LoadLevel("MapScene"); });
    }
}
