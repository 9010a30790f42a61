/*
 * Sets up a stage on Start and holds per-stage state. On a boss stage it moves the UI, adds the
 * boss health bar prefab, lowers the camera offset, finds the boss of the current world and starts
 * boss music; otherwise it starts stage music. Later calls read the time and coin totals for the
 * reward, count down beams, and pass the end of the fight to the boss found in Start.
 */
using UnityEngine;
using DG.Tweening;
using Torronor;

public class LevelManager : Torronor.SingletonGame<LevelManager>
{
        /// <summary>
        /// Only lowered here, by UpdateLimitBeam, which keeps it from going below zero.
        /// </summary>
        public int LimitBeam { get; set;}
        /// <summary>
        /// Read back by GetTimeRemaining and scaled into the coin bonus by MaxCoinLevel.
        /// </summary>
        public int time ;
        public bool levelBoss;
        public BossTenshinhan BossTenshinhan { get; set;}
        public BossPicollo BossPicollo { get; set;}
        public BossVegeta BossVegeta{get;set;}
        public Boss4 Boss4{get;set;}
        void Start ()
        {
                if(levelBoss)
                {
                        GameObject.Find("[UI]").transform.localPosition = new Vector3(0, 4f, 0);
                        // The health bar prefab is parented to the same [UI] object that was just
                        // moved.
                        GameObject HpBoss = Utils.LoadPrefab("HpBoss",true,false,GameObject.Find("[UI]").transform);
                        HpBoss.transform.localPosition = new Vector3(0.92f,-2.96f,0);
                        
                        SmoothFollow.Instance.ChangeOffsetCameraY(-1.55f);
                        
                        GameObject.Find("PanelTimer").transform.localPosition = new Vector3(-0.02f,-0.13f,10);
                        // Worlds 1 to 4 have a boss; any other world leaves all four boss
                        // references null.
                        if(GameSharedPref.GetCurrentWorld() == 1)
                        {
                                BossTenshinhan = Object.FindObjectOfType<BossTenshinhan>();
                        }
                        else if(GameSharedPref.GetCurrentWorld() == 2)
                        {
                                BossPicollo = Object.FindObjectOfType<BossPicollo>();
                        }
                        else if(GameSharedPref.GetCurrentWorld() == 3)
                        {
                                BossVegeta = Object.FindObjectOfType<BossVegeta>();
                        }
                        else if(GameSharedPref.GetCurrentWorld() == 4)
                        {
                                Boss4 = Object.FindObjectOfType<Boss4>();
                        }
                        SoundManager.Instance.PlayMusic("Boss_A",false);
                        // Each music sequence plays a first track, waits a fixed number of
                        // seconds, then switches to its second track from the callback.
                        Sequence mySequence = DOTween.Sequence();
                        mySequence.AppendInterval(18.219f);
                        mySequence.AppendCallback(()=>{
                                SoundManager.Instance.PlayMusic("Boss_B");
                        });
                }
                else
                {
                        SoundManager.Instance.PlayMusic("Stage_A",false);
                        Sequence mySequence = DOTween.Sequence();
                        mySequence.AppendInterval(20.847f);
                        mySequence.AppendCallback(()=>{
                                SoundManager.Instance.PlayMusic("Stage_B");
                        });
                }
           
        }
        public int MaxCoinLevel ()
        {
                // Adds coins eaten to the scaled time bonus and rounds; for example 40 coins, 12
                // time and a ratio of 2 give 64.
                return Mathf.RoundToInt(ControllerManager.Instance.totalCoinEat + time*Constants.RATIO_COIN_BONUS);
        }
        public int GetTimeRemaining()
        {
                return time;
        }
        public void UpdateLimitBeam()
        {
                LimitBeam--;
                // From 0 the decrement gives -1, which this resets to 0.
                if(LimitBeam <= 0)
                        LimitBeam = 0;
        }
        /// <summary>
        /// Forwards to the boss for the current world. This does nothing on non-boss stages or in
        /// worlds outside 1 to 4.
        /// </summary>
        public void EndBoss()
        {        
                if(levelBoss)
                {
                        // Each branch uses the reference that Start filled for the same world, so
                        // Start must have run first.
                        if(GameSharedPref.GetCurrentWorld() == 1)
                        {
                                BossTenshinhan.EndGame();
                        }
                        else if(GameSharedPref.GetCurrentWorld() == 2)
                        {
                                BossPicollo.EndGame();
                        }
                        else if(GameSharedPref.GetCurrentWorld() == 3)
                        {
                                BossVegeta.EndGame();
                        }
                        else if(GameSharedPref.GetCurrentWorld() == 4)
                        {
                                Boss4.EndGame();
                        }
                }
        }
}
