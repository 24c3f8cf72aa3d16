/*
 * Grows a fireball while draining the player's MP, then fires it forward and plays its explosion
 * animation. Start caches the sprite's Animator and runs two tweens over time_grow: one scales the
 * sprite up to size, the other spends MP. Finishing growth, or MP reaching zero, schedules Shoot
 * after delay_shoot. Shoot pauses both tweens and starts the horizontal flight. Hitting ground,
 * wall or enemy layers, or the flight ending, plays the explosion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Interfacefile;
using Datafile;
using Playerfile;

namespace PrefabControlfile
{
    public class Fireball : MonoBehaviour
    {
        [SerializeField] private float time_fly;//飞行
        [SerializeField] private float distance_fly;
        [SerializeField] private Collider2D thiscollider;
        [SerializeField] private GameObject thisSprite;
        [SerializeField] private int costMP;
        [SerializeField] private Vector3 size;//大小
        [SerializeField] private float time_grow;//成长
        [SerializeField] private float delay_shoot;//延迟
        /// <summary>
        /// Set only inside Shoot; until then Update skips the contact checks, so a growing fireball
        /// cannot explode.
        /// </summary>
        private bool isShooted;
        private Animator animator;
        private Tween flyTween,growTween,takeMPTween;
        private OnceFunc onceFunc;
        void Start()
        {
            animator=thisSprite.GetComponent<Animator>();
            PlayGrowAnim();
        }

        void Update()
        {
            if (isShooted)
            {
                HitWall();//火球撞墙
                HitEnemy();//火球撞怪
            }

        }

        /// <summary>
        /// Kills any live tweens so their callbacks do not run against this destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            if(flyTween!=null)flyTween.Kill();
            if(growTween!=null)growTween.Kill();
            if(takeMPTween!=null)takeMPTween.Kill();
        }

        //成长动画
        private void PlayGrowAnim()
        {
            // growTween's callbacks read takeMPTween, which is assigned below; they only run on
            // later frames, so the field is set by then.
            growTween = DOTween.To(() => thisSprite.transform.localScale, (x) => { thisSprite.transform.localScale = x; }, size, time_grow)
                .OnComplete(() => { 
                    StartCoroutine(DelayShoot());
                    takeMPTween.Pause();
                }).OnUpdate(() => { 
                    // Running out of MP ends growth early: the sprite keeps the size it reached
                    // and the shot is still scheduled.
                    if(PlayerManager.singleton.data.CurMP <= 0)
                    {
                        growTween.Pause();
                        StartCoroutine(DelayShoot());
                    }
                }).OnPause(() => { takeMPTween.Pause(); });

            int counter = 0;
            int record_count = 0;
            // Tweens an int from 0 to costMP and charges 1 MP on each update where it has risen
            // above record_count, e.g. costMP 10 over time_grow 2 charges about one MP every 0.2
            // seconds.
            takeMPTween = DOTween.To(() => counter, (x) => { counter = x; }, costMP, time_grow)
                .OnUpdate(() => {
                    if (record_count < counter)
                    {
                        record_count = counter;
                        Playerfile.PlayerState.singleton.CostMP(1);
                    }
                });
        }

        //飞行动画
        private void PlayeFlyAnim()
        {
            // Target x is the current x plus the player's facing x times distance_fly, e.g. x 3,
            // right.x -1, distance 5 gives -2; .Value requires rig2d to be non-null.
            float vx = (transform.position.x + PlayerManager.singleton.rig2d?.transform.right.x * distance_fly).Value;

            flyTween= transform.DOMoveX(vx, time_fly).SetEase(Ease.InQuad).OnComplete(()=> 
            {
                StartCoroutine(Explosion());
            });
        }

        //撞墙
        private void HitWall()
        {
            if (thiscollider.IsTouchingLayers(LayerMask.GetMask("Ground")) || thiscollider.IsTouchingLayers(LayerMask.GetMask("Wall")))
            {
                StartCoroutine(Explosion());
            }
        }

        //撞怪
        private void HitEnemy()
        {
            if (thiscollider.IsTouchingLayers(LayerMask.GetMask("Enemy")))
            {
                StartCoroutine(Explosion());
            }
        }

        //爆炸
        private IEnumerator Explosion()
        {
            // Freezes the fireball where it hit while the boom animation plays.
            flyTween?.Pause();
            animator.Play("fireball_boom");
            yield return new WaitForEndOfFrame();
        }

        //延迟射击
        private IEnumerator DelayShoot()
        {
            yield return new WaitForSeconds(delay_shoot);
            Shoot();
            yield return new WaitForEndOfFrame();
        }

        //射击
        public void Shoot()
        {
            onceFunc.DoOnly(()=> {
                isShooted = true;
                growTween?.Pause();
                takeMPTween?.Pause();
                animator?.Play("fireball_fly");
                PlayeFlyAnim();
            });
        }
    }
}
