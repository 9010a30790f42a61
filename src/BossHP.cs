/*
 * Drives a boss health bar: Start sets the avatar sprite by current world (worlds 1 to 3 only;
 * other worlds keep the existing sprite), and Show clips the bar to the fraction of health left.
 */
using UnityEngine;
using DG.Tweening;

public class BossHP : Torronor.SingletonGame<BossHP>
{
        public tk2dSprite avatar;
        public tk2dClippedSprite barChild;
        Rect rect;
        void Start()
        {
                rect = new Rect(0,0,1,1);
                if(GameSharedPref.GetCurrentWorld() == 1)
                {
                        avatar.SetSprite("tenshinhan_avatar");
                }
                else if(GameSharedPref.GetCurrentWorld() == 2)
                {
                        avatar.SetSprite("picolo_avatar");
                }
                else if(GameSharedPref.GetCurrentWorld() == 3)
                {
                        avatar.SetSprite("vegeta_avatar");
                }
        }

        public void Show(float hp, float maxHP){
                // maxHP must be nonzero; for example 30 of 120 gives a clip width of 0.25.
                rect.width = hp / maxHP;
                barChild.ClipRect = rect;
        }
}
