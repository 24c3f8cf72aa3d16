/*
 * Central player controller built on ten static PlayerEvent switches. Each switch is an on/off
 * flag wrapping a multicast action that ability components subscribe to in their OnEnable. Each
 * frame, while the static isPlayer flag is set, Update runs the input-driven events in a fixed
 * order and then OnFlow, and FixedUpdate runs MoveEvent because its handlers set rigidbody
 * velocity. Other components flip IsEnabled to block actions, for example during a roll, and
 * ExitPlayerControl and EnterPlayerControl toggle all events and the sprite together. Because the
 * events and isPlayer are static, their state is shared across instances and outlives any single
 * one.
 */
using System;

using UnityEngine;

namespace Playerfile
{
    public class PlayerManager : Player
    {
        public static PlayerManager singleton;

        #region 事件属性初始化
        public static PlayerEvent AttackEvent = new PlayerEvent(true, OnPlayerAttack);
        public static PlayerEvent HangingAttackEvent = new PlayerEvent(true, OnPlayerHangingAttack);
        public static PlayerEvent JumpEvent = new PlayerEvent(true, OnPlayerJump);
        public static PlayerEvent FallEvent = new PlayerEvent(true, OnPlayerFall);
        public static PlayerEvent MoveEvent = new PlayerEvent(true, OnPlayerMove);
        public static PlayerEvent RollEvent = new PlayerEvent(true, OnPlayerRoll);
        public static PlayerEvent StateEvent = new PlayerEvent(true, OnPlayerState);
        public static PlayerEvent HealEvent = new PlayerEvent(true, OnPlayerHeal);
        public static PlayerEvent MagicEvent = new PlayerEvent(true, OnPlayerMagic);
        public static PlayerEvent FlipEvent = new PlayerEvent(true, OnPlayerFlip);
        #endregion

        // 定义player事件的数组
        public static PlayerEvent[] playerEvents = new PlayerEvent[]
            {AttackEvent,HangingAttackEvent,JumpEvent,FallEvent,MoveEvent,RollEvent,StateEvent,HealEvent,MagicEvent,FlipEvent};

        //设置所有事件状态
        public static void SetAllEvents( bool bval)
        {
            // Toggles every entry of playerEvents; an event left out of that array would not be
            // affected.
            foreach (var item in playerEvents)
            {
                item.IsEnabled = bval;
            }
        }

        private void Awake()
        {
            base.Awake();
            // Only the first instance becomes singleton; later ones destroy their whole
            // GameObject, including other components on it.
            if (singleton == null)
            {
                singleton = this;
            }
            else
            {
                Destroy(this.gameObject);//保证playermanager始终为单例模式
            }
        }

        private void OnEnable()
        {
            // Pairing += here with -= in OnDisable keeps one PlayerFlip subscription per enabled
            // instance, since the static event outlives this object.
            FlipEvent.Action += PlayerFlip;
        }

        private void OnDisable()
        {
            FlipEvent.Action -= PlayerFlip;
        }

        private void Update()
        {
            if (isPlayer)
            {
                InputController();
            }
        }

        private void FixedUpdate()
        {
            if (isPlayer)
            {
                // Move handlers write rigidbody velocity, so they run on the physics step rather
                // than once per frame.
                MoveEvent.Execute();
            }
        }

        //********************************私有方法**************************
        //玩家输入控制


        private void InputController()
        {
            
            // Order matters. Execute reads IsEnabled at call time, so a handler that disables a
            // later event in this list blocks it in the same frame, while changes made by OnFlow
            // take effect the next frame.
            AttackEvent.Execute();
            HangingAttackEvent.Execute();
            RollEvent.Execute();
            JumpEvent.Execute();
            FallEvent.Execute();
            HealEvent.Execute();
            StateEvent.Execute();
            MagicEvent.Execute();
            FlipEvent.Execute();
            OnFlow();

        }

        //检查是否在空中
        private void OnFlow()
        {
            // Each OnceFunc runs its block on the first frame of a new state while the opposite
            // one is reset, so the flags are rewritten only on takeoff or landing. Between those
            // moments, changes made by other code, such as a roll, stay in place.
            if(CheckFlow())
            {
                onceFunc2.DoOnly(() => {
                    //禁用冲刺、攻击事件
                    RollEvent.IsEnabled = false;
                    AttackEvent.IsEnabled = false;
                    HangingAttackEvent.IsEnabled = true;
                }
                 );
                onceFunc1.ReSet();
             
            }
            else
            {

                onceFunc1.DoOnly(() => {
                    //启用冲刺、攻击事件
                    RollEvent.IsEnabled = true;
                    AttackEvent.IsEnabled = true;
                    HangingAttackEvent.IsEnabled = false;
                }
                );
                onceFunc2.ReSet();
            }
        }



        //检查是否在地面
        public bool CheckGround()
        {
            // True while the feet collider overlaps any collider on the Ground layer.
            return collider_feet.IsTouchingLayers(LayerMask.GetMask("Ground"));
        }

        //玩家角色翻转
        public void PlayerFlip()
        {
            // Rotating 180 degrees on Y mirrors the player and flips transform.right, which
            // PlayerRoll uses as its push direction. Zero input keeps the current facing.
            if (Input.GetAxis("Horizontal")<0)
            {
                player_parent.transform.rotation = Quaternion.Euler(0, 180, 0);
            }
            else if(Input.GetAxis("Horizontal") > 0)
            {
                player_parent.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }

        //检查是否腾空
        public bool CheckFlow()
        {
            // Any nonzero vertical velocity, rising or falling, counts as airborne, independent of
            // CheckGround.
            if (rig2d.velocity.y!=0)
            {
                return true;
            }
            return false;
        }

        
        //***********************************************进入/退出玩家角色操作********************************************
        public void ExitPlayerControl()
        {
            // Clearing isPlayer also stops Update and FixedUpdate from running any events, and the
            // SpriteRenderer on player_sprite is hidden.
            isPlayer = false;
            SetAllEvents(false);
            player_sprite.GetComponent<SpriteRenderer>().enabled = false;
        }

        public void EnterPlayerControl()
        {
            isPlayer = true;
            // All ten events are re-enabled, including HangingAttackEvent, whatever OnFlow last
            // set.
            SetAllEvents(true);
            player_sprite.GetComponent<SpriteRenderer>().enabled = true;
        }
        #region private parm
        public class PlayerEvent
        {
            public bool IsEnabled; // 启用/禁用事件

            public event PlayerAction Action;

            public PlayerEvent(bool isEnabled, PlayerAction action)
            {
                IsEnabled = isEnabled;
                Action += action;
            }

            public void Execute()
            {
                // Disabling keeps subscribers attached; they are simply not invoked until
                // IsEnabled is set again.
                if (IsEnabled)
                {
                    Action?.Invoke();
                }
            }
        }
        #endregion


        #region 用于禁用player(供FSM调用)
        public static bool isPlayer = true;

        #endregion

        #region 声明玩家类型（并无卵）
        public delegate void PlayerAction(); // 委托，用于定义玩家操作类型

        /// <summary>
        /// These struct fields are changed in place. Both start unexecuted, so the first OnFlow
        /// call runs whichever block matches the current state.
        /// </summary>
        private Interfacefile.OnceFunc onceFunc1;
        private Interfacefile.OnceFunc onceFunc2;

        private static event PlayerAction OnPlayerAttack;
        private static event PlayerAction OnPlayerHangingAttack;
        private static event PlayerAction OnPlayerJump;
        private static event PlayerAction OnPlayerFall;
        private static event PlayerAction OnPlayerMove;
        private static event PlayerAction OnPlayerRoll;
        private static event PlayerAction OnPlayerState;
        private static event PlayerAction OnPlayerHeal;
        private static event PlayerAction OnPlayerMagic;
        private static event PlayerAction OnPlayerFlip;
        #endregion

    }
}
