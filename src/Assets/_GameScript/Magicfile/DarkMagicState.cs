/*
 * Runs the dark magic state. Entering switches both skill icons to the dark image, and each frame
 * the press handler inherited from MagicBase receives two skill delegates. The global update
 * refreshes both icons' cooldown fill. The first skill spawns the slot 1 prefab of
 * MagicController.skillprefabs at the player's position through timer_skill_1.DoLoop and charges
 * MP for each spawn. The second skill is a hold-to-cast sneak: it focuses the camera while held,
 * and after cast_time it charges MP, makes the player intangible and translucent, and runs a
 * five-second sequence whose end restores normal state. OnExit also restores normal state, so
 * leaving this magic never leaves the player sneaking.
 */
using Playerfile;
using Datafile;
using UIfile;
using Interfacefile;
using Camerafile;
using DG.Tweening;
using UnityEngine;

namespace Skillfile
{
    public class DarkMagicState : MagicBase, IMagicState
    {
        /// <summary>
        /// Cooldown timer for the first skill. Its looptimer feeds the icon fill in SetUI_CD,
        /// paired with timeCD_1.
        /// </summary>
        Interfacefile.TimerFunc timer_skill_1 = new TimerFunc();
        float timeCD_1 = 2.5f;
        /// <summary>
        /// Length of the sneak effect in seconds. It sets the sequence's interval and is also the
        /// divisor for the second icon's remaining-time fill.
        /// </summary>
        float effect_duration = 5f;
        /// <summary>
        /// Wraps the camera focus through DoOnly. Every path that ends or completes a hold calls
        /// ReSet on it.
        /// </summary>
        OnceFunc focusOnce;
        /// <summary>
        /// Sequence that times an active sneak. It stays null until the first cast, so SetUI_CD
        /// checks for null and active before reading it.
        /// </summary>
        Tween effect_Tween;
        Tween focusTween;
        #region
        public void OnEnter()
        {
            IMG_MagicSkill_1.singleton.ChangeImage(Enum_magictype.Dark);
            IMG_MagicSkill_2.singleton.ChangeImage(Enum_magictype.Dark);
        }
        public void OnUpdate()
        {
            DoPressAction(0.5f, Action_SpawnDarkEyes, timeCD_1, 2, Action_PlayerSneak, 0.5f,3);
        }
        public void GlobalUpdate()
        {
            SetUI_CD();
        }
        public void OnExit()
        {
            SneakState(false);
        }
        #endregion

        private void SetUI_CD()
        {
            IMG_MagicSkill_1.singleton.SetPercentTime(timer_skill_1.GetResultPercent(timer_skill_1.looptimer, timeCD_1));

            if (effect_Tween != null && effect_Tween.active)
            {
                // Remaining fraction of the sneak. For example, 2 s elapsed of 5 gives (5 - 2) / 5
                // = 0.6. The value is only written while the sequence is active, so afterwards the
                // icon keeps the last value set, such as the 0 written on an early cancel.
                IMG_MagicSkill_2.singleton.SetPercentTime( (effect_Tween.Duration() - effect_Tween.Elapsed()) / effect_duration );
            }
        }

        /// <summary>
        /// Method-group properties that hand DoPressAction delegates matching the (float, int)
        /// signature. A new delegate is created on each read.
        /// </summary>
        System.Action<float,int> Action_SpawnDarkEyes => SpawnDarkEyes;
        System.Action<float, int> Action_PlayerSneak => PlayerSneak;
        private void SpawnDarkEyes(float timeCD,int costMP)
        {
            // The MP check is strict: with CurMP 2 and costMP 2 nothing spawns. MP is checked
            // before the timer call but charged inside the callback, after the prefab exists.
            if (PlayerManager.singleton.data.CurMP > costMP)
            {
                timer_skill_1.DoLoop(timeCD, () =>
                {
                    // An empty slot 1 skips both the spawn and the MP charge.
                    if (MagicController.singleton.skillprefabs[1] != null)
                    {
                        GameObject clone = Object.Instantiate(MagicController.singleton.skillprefabs[1]);
                        clone.transform.position = (PlayerManager.singleton.player_parent.transform.position);

                        PlayerState.singleton.CostMP(costMP);
                    }
                });
            }
        }

        private void PlayerSneak(float cast_time,int costMP)
        {
            // Releasing before the cast commits kills the focus, rearms the once-guard, eases the
            // camera back and closes buttonTimer. No MP has been charged at this point.
            if (!onLongPress)
            {
                //kill the tween
                focusTween?.Kill();
                focusOnce.ReSet();
                //kill focus
                CameraEffect.singleton.BackFoucsCamera(0.2f);
                buttonTimer.CloseTimer();
            }

            if (onLongPress)
            {
                if (PlayerManager.singleton.data.CurMP > costMP)
                {
                    focusOnce.DoOnly(() =>
                    {
                        // The focus zooms over the whole cast time. If it finishes by itself, the
                        // camera eases back over 0.5 s.
                        focusTween = CameraEffect.singleton.FoucsCamera(0.9f, cast_time)
                        .OnComplete(() =>
                        {
                            CameraEffect.singleton.BackFoucsCamera(0.5f);
                        });
                    });

                    // Runs once the press has lasted cast_time. MP is only charged here, so an
                    // early release costs nothing. The focus is undone before sneak is applied.
                    buttonTimer.After(cast_time, () =>
                    {
                        onLongPress = false;
                        //kill the tween
                        focusTween?.Kill();
                        focusOnce.ReSet();
                        CameraEffect.singleton.BackFoucsCamera(0.2f);
                        PlayerState.singleton.CostMP(costMP);
                        SneakState(true);
                        //effect
                        effect_Tween = DOTween.Sequence()
                        .AppendInterval(effect_duration)
                        .OnUpdate(() =>
                        {
                            if (Input.GetButtonDown("Attack") || Input.GetButtonDown("Magic"))
                            {
                                SneakState(false);

                                IMG_MagicSkill_2.singleton.SetPercentTime(0);
                                effect_Tween?.Complete();
                            }
                        })
                        .OnKill(() =>
                        {
                            SneakState(false);
                        });

                        buttonTimer.CloseTimer();
                    });
                }
            }
        }

        /// <summary>
        /// True disables the player collider, moves the player object to the Default layer and sets
        /// sprite alpha to 0.5. False restores the collider, the Player layer and full alpha.
        /// Repeated calls with the same value give the same result, and several paths make them.
        /// </summary>
        private void SneakState(bool bval)
        {
            //collision
            PlayerState.singleton.playerCollision.enabled = !bval;

            //layer setting
            if (bval == true)
            {
                PlayerState.singleton.gameObject.layer = LayerMask.NameToLayer("Default");
            }
            else
            {
                PlayerState.singleton.gameObject.layer = LayerMask.NameToLayer("Player");
            }

            //sprite setting
            SpriteRenderer spriteRenderer = PlayerManager.singleton.player_sprite.GetComponent<SpriteRenderer>();

            // Color is a struct, so the copy is edited and written back. Only alpha changes, so
            // the sprite's tint is kept.
            Color tmpColor = spriteRenderer.color;

            if (bval == true)
            {
                tmpColor.a = 0.5f;
                spriteRenderer.color = tmpColor;
            }
            else
            {
                tmpColor.a = 1f;
                spriteRenderer.color = tmpColor;
            }
        }
    }
}
