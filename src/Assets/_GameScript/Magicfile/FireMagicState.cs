/*
 * Runs the fire/wind magic state. The first skill spawns the slot 2 prefab below the player and
 * charges MP. When PlayerManager.CheckFlow() is true, it instead spawns slot 3 every timeCD + 1
 * seconds with no MP check or charge. The second skill, while held, calls OtherEvent(false) and
 * creates one fireball from slot 0 beside the player. ShootFireball launches it and calls
 * OtherEvent(true). A fireball is launched on release, on the Roll button and when leaving the
 * state.
 */
using Datafile;
using Playerfile;
using Interfacefile;
using Camerafile;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UIfile;

namespace Skillfile
{
    public class FireMagicState : MagicBase, IMagicState
    {
        Interfacefile.TimerFunc timer_skill_1 = new TimerFunc();
        /// <summary>
        /// Cooldown for the first skill and divisor for its icon fill. The flow variant waits one
        /// second longer, for example 1.5 s.
        /// </summary>
        float timeCD_1 = 0.5f;
        OnceFunc shootOnce;//used to shoot once to prevent multiple fireball
        /// <summary>
        /// Most recently created fireball, launched by ShootFireball.
        /// </summary>
        GameObject fireball;

        public void OnEnter()
        {
            IMG_MagicSkill_1.singleton.ChangeImage(Enum_magictype.FireWind);
            IMG_MagicSkill_2.singleton.ChangeImage(Enum_magictype.FireWind);
            // Entering starts with other events enabled, the same as right after a shot.
            OtherEvent(true);
        }
        public void OnUpdate()
        {
            DoPressAction(0.5f, Action_Impact, timeCD_1, 2, Action_Fireball, 0.5f, 0);

            //shoot fireball
            if (Input.GetButtonDown("Roll"))
            {
                ShootFireball();
            }
        }
        public void GlobalUpdate()
        {
            SetUI_CD();
        }
        public void OnExit()
        {
            // Leaving the state launches any held fireball and calls OtherEvent(true), so nothing
            // stays disabled.
            ShootFireball();
        }
        private void SetUI_CD()
        {
            IMG_MagicSkill_1.singleton.SetPercentTime(timer_skill_1.GetResultPercent(timer_skill_1.looptimer, timeCD_1));
        }
        System.Action<float, int> Action_Impact => SpawnImpact;
        System.Action<float, int> Action_Fireball => SpawnFireBall;
        private void SpawnImpact(float timeCD, int costMP)
        {
            // The two branches exclude each other. Without flow, the slot 2 prefab spawns and MP
            // is charged; with flow, slot 3 spawns and MP is neither checked nor charged.
            if (PlayerManager.singleton.CheckFlow() == false)
            {
                if (PlayerManager.singleton.data.CurMP > costMP)
                {
                    timer_skill_1.DoLoop(timeCD, () =>
                    {
                        if (MagicController.singleton.skillprefabs[2] != null)
                        {
                            GameObject clone = Object.Instantiate(MagicController.singleton.skillprefabs[2]);
                            // Spawned half a unit below the player. The flow variant uses a full
                            // unit.
                            clone.transform.position = PlayerManager.singleton.data.transform.position + new Vector3(0, -0.5f, 0);

                            PlayerState.singleton.CostMP(costMP);
                        }
                    });
                }
            }

            if (PlayerManager.singleton.CheckFlow())
            {
                timer_skill_1.DoLoop(timeCD + 1, () =>
                {
                    GameObject clone = Object.Instantiate(MagicController.singleton.skillprefabs[3]);
                    clone.transform.position = PlayerManager.singleton.data.transform.position + new Vector3(0, -1, 0);
                });
            }
        }
        /// <summary>
        /// cast_time_null is not read here.
        /// </summary>
        private void SpawnFireBall(float cast_time_null, int costMP)
        {
            if (!onLongPress)
            {
                ShootFireball();
            }

            if (onLongPress)
            {
                if (PlayerManager.singleton.data.CurMP > costMP)
                {
                    // shootOnce lets a hold create a single fireball. ShootFireball resets it, so
                    // the next hold can create another.
                    shootOnce.DoOnly(() =>
                    {
                        OtherEvent(false);
                        //create fire ball
                        if (MagicController.singleton.skillprefabs[0] != null)
                        {
                            fireball = Object.Instantiate(MagicController.singleton.skillprefabs[0]);
                            // Offset by transform.right.x along x, so the fireball appears on the
                            // side the player's transform faces.
                            fireball.transform.position = PlayerManager.singleton.data.transform.position + new Vector3(1 * PlayerManager.singleton.data.transform.right.x, 0, 0);
                        }
                    });
                }

            }
        }
        /// <summary>
        /// Ends a hold: re-enables other events, launches the fireball if there is one, rearms
        /// shootOnce and closes buttonTimer. With no fireball, it still resets the guard and timer.
        /// </summary>
        private void ShootFireball()
        {
            OtherEvent(true);
            if (fireball != null)
            {
                fireball.GetComponent<PrefabControlfile.Fireball>().Shoot();
            }
            shootOnce.ReSet();
            buttonTimer.CloseTimer();
        }


    }

}
