/*
 * Switches the player between normal and monster form according to SEN. In normal form, Update
 * enters monster form automatically at full SEN, or on the Monster button from half SEN. In
 * monster form, Update runs the current monster state and leaves at SEN 0 or below. Entering
 * raises MagicEx, starts a looping drain of SEN, enables the monster collider instead of the
 * player collider and shows the monster sprite. Exiting pauses the drain and reverses those
 * changes.
 */
using DG.Tweening;
using Datafile;
using Interfacefile;
using Playerfile;
using System.Collections.Generic;
using UnityEngine;

namespace Monsterfile
{
    public class MonsterManager : MonoBehaviour
    {
        //Tooltip
        [Tooltip("持续减少SEN值")]
        public ReduceSEN reduceSEN;
        /// <summary>
        /// Static, so every instance and any other code share one form flag.
        /// </summary>
        public static bool isMonster;
        private IMonsterFSM currentState;
        public enum ActionKey { Move, Attack }
        /// <summary>
        /// Filled in Start. ChangeAction indexes it directly, so the key has to be present before
        /// the call.
        /// </summary>
        private Dictionary<ActionKey, IMonsterFSM> Actions = new Dictionary<ActionKey, IMonsterFSM>();
        public SpriteRenderer spriteRenderer;
        public static MonsterManager singleton;
        /// <summary>
        /// Both colliders belong to PlayerState; this class only switches which one is enabled.
        /// </summary>
        private Collider2D MonsterCollision { get { return PlayerState.singleton.monsterCollision; } }
        private Collider2D PlayerCollision { get { return PlayerState.singleton.playerCollision; } }
        private PlayerData Data { get { return PlayerManager.singleton.data; } }

        Sequence costSEN_Tween;


        #region Unity
        private void Awake()
        {
            //singleton
            if (singleton == null)
            {
                singleton = this;
            }
            else
            {
                Destroy(gameObject);
            }

            //setting
            ExitMonsterControl();
        }

        void Start()
        {
            // The drain is built paused and only plays while in monster form.
            CostSEN_withTime(reduceSEN.value, reduceSEN.time);
            //state
            Actions.Add(ActionKey.Move, new MonsterMove());
            Actions.Add(ActionKey.Attack, new MonsterAttack());

            ChangeAction(ActionKey.Move);
        }
        private void Update()
        {
            if (isMonster == true)
            {
                ExitController();
                currentState?.OnUpdate();
            }
            else if (isMonster == false)
            {
                EnterController();
            }
        }
        #endregion
        #region func
        public void ChangeAction(ActionKey action)
        {
            if (currentState != null)
            {
                currentState?.OnExit();
            }
            currentState = Actions[action];
            currentState?.OnEnter();
        }

        private void CostSEN_withTime(int val, float time)
        {
            //build tween
            costSEN_Tween =
            DOTween.Sequence()
            .AppendCallback(() =>
            {
                // On first play the drain subtracts immediately, then again every time seconds.
                // For example, value 5, time 1 and CurSEN 20 reach 0 on the fourth tick, about 3 s
                // in.
                Data.CurSEN -= val;
            })
            .AppendInterval(time)
            .SetLoops(-1)
            .Pause();
        }

        private void EnterController()
        {
            //change to monster
            if (Data.CurSEN >= Data.MaxSEN)
            {
                EnterMonsterControl();
            }
            if (Data.CurSEN >= Data.MaxSEN / 2)
            {
                if (Input.GetButtonDown("Monster"))
                {
                    EnterMonsterControl();
                }
            }
        }
        private void ExitController()
        {
            // Only checked in monster form, once per frame.
            if (Data.CurSEN <= 0)
            {
                ExitMonsterControl();
            }
        }
        private void ExitMonsterControl()
        {
            isMonster = false;
            costSEN_Tween.Pause();

            Debug.Log("exit monster");
            PlayerCollision.enabled = true;
            MonsterCollision.enabled = false;
            spriteRenderer.enabled = false;

            PlayerManager.singleton.EnterPlayerControl();
        }
        /// <summary>
        /// Raised on each switch to monster form, before the flag, drain and colliders change.
        /// </summary>
        public  delegate void MagicExit();  //定义委托
        public static event MagicExit MagicEx;       //定义事件 
        private void EnterMonsterControl()
        {
            MagicEx?.Invoke();
            isMonster = true;
            costSEN_Tween.PlayForward();

            Debug.Log("enter monster");
            MonsterCollision.enabled = true;
            PlayerCollision.enabled = false;
            spriteRenderer.enabled = true;

            PlayerManager.singleton.ExitPlayerControl();
        }
        #endregion
        /// <summary>
        /// Inspector pair for the drain: SEN subtracted per tick and seconds between ticks.
        /// </summary>
        [System.Serializable]
        public struct ReduceSEN
        {
            public int value;
            public float time;
        }

    }
}
