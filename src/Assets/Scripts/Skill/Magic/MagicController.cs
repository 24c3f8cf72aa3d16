/*
 * A singleton player component that keeps one IMagicState per Enum_magictype and sends magic input
 * to the active one. While enabled, it subscribes MagicControl to PlayerManager.MagicEvent and
 * OnExitMonster to MonsterManager.MagicEx. MagicControl handles the ChangeMagic button by cycling
 * currentIndex, switching state and clearing both cooldown images, then forwards OnUpdate to the
 * current state. Update calls GlobalUpdate every frame whatever the input. Start registers the
 * states and begins in None.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Playerfile;
using Interfacefile;
using Datafile;
using UIfile;
using Monsterfile;

namespace Skillfile
{
    public class MagicController : Player
    {
        public Enum_magictype currentIndex;
        private IMagicState currentState;
        private Dictionary<Enum_magictype, IMagicState> magicStates = new Dictionary<Enum_magictype, IMagicState>();

        public GameObject[] skillprefabs;
        public PlayerAttackTrigger[] playerattacks;

        private TimerFunc changTimer = new TimerFunc();

        public int lockedMagic;

        public static MagicController singleton;
        void Awake()
        {
            // Player's setup runs before the singleton check, so a duplicate still runs it before
            // destroying itself.
            base.Awake();
            if (singleton == null)
            {
                singleton = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void Start()
        {
            // Every type must be registered here before ChangeMagicState looks it up, since an
            // unknown key throws KeyNotFoundException.
            magicStates.Add(Enum_magictype.None, new NoneMagicState());
            magicStates.Add(Enum_magictype.FireWind, new FireMagicState());
            magicStates.Add(Enum_magictype.Dark, new DarkMagicState());
            ChangeMagicState(Enum_magictype.None);
        }


        // Update is called once per frame
        void Update()
        {
            currentState?.GlobalUpdate();
        }

        /// <summary>
        /// Only exits the current state and chooses no new one, so currentState still points at it.
        /// </summary>
        private void OnExitMonster()
        {
            currentState?.OnExit();
        }

        void OnEnable()
        {
            PlayerManager.MagicEvent.Action += MagicControl;
            MonsterManager.MagicEx += OnExitMonster;
        }

        void OnDisable()
        {
            PlayerManager.MagicEvent.Action -= MagicControl;
            MonsterManager.MagicEx -= OnExitMonster;
        }
        //魔法管理
        private void MagicControl()
        {
            if (Input.GetButtonDown("ChangeMagic"))
            {
                changTimer.RestTimer();
            }

            if (Input.GetButtonUp("ChangeMagic"))
            {
                // When the release passes this check, it cycles the index, switches state and
                // clears both cooldown displays, in that order.
                changTimer.Before(0.5f, () => {
                    InputChangeMagicType(lockedMagic);
                    ChangeMagicState(currentIndex);
                    RestUI_CD();
                });//为了长按中间的间隔时间
            }

            currentState?.OnUpdate();

        }

        public void ChangeMagicState(Enum_magictype type)
        {
            // The old state's OnExit runs before the new one's OnEnter, and choosing the same type
            // again still exits and re-enters it.
            if (currentState != null)
            {
                currentState.OnExit();
            }
            currentState = magicStates[type];
            currentState.OnEnter();
        }


        //切换一次魔法
        private void InputChangeMagicType(int locked)
        {
            // Locked trims values from the end of the enum. With three values and locked 1, MaxVal
            // is 2, so the index cycles 0,1,0 and the last value is never reached. Locked must
            // stay below the value count, because a MaxVal of zero makes the modulo throw.
            int MaxVal = Enum.GetValues(typeof(Enum_magictype)).Length - locked;
            int cur = (int)currentIndex + 1;
            currentIndex = (Enum_magictype)(cur % MaxVal);
        }

        //重置UI面板的魔法技能CD
        private void RestUI_CD()
        {
            IMG_MagicSkill_1.singleton.SetPercentTime(0);
            IMG_MagicSkill_2.singleton.SetPercentTime(0);
        }


    }
}
