/*
 * Runs an enemy through a small state machine of patrol, chase and idle states kept in a
 * dictionary keyed by StateKey. Each state object holds a back-reference to this enemy and its
 * Rigidbody2D, so it can cast rays, set velocity and call ChangeState to replace itself. Start
 * registers the states and enters patrol. Update then checks death and ticks whichever state is
 * current. Incoming damage goes through TakeDamage, which may double it for a backstab and hands
 * it to a per-type method that plays an animation and lowers health.
 */
using System.Collections.Generic;
using Datafile;
using UnityEngine;

namespace Enemyfile
{
    public class EnemyTest : Enemy, Interfacefile.ITakeDamage
    {
        #region 动作参数初始化(运动参数结构体)
        /// <summary>
        /// Patrol values copied into State_Patrol when it is constructed in Start. Inspector edits
        /// made after that are not seen by the running state.
        /// </summary>
        [Tooltip("巡逻参数")] public Param_Patrol patrol;

        [System.Serializable]
        public struct Param_Patrol
        {
            [Tooltip("巡逻速度")] public float speed_patrol;
            [Tooltip("最大巡逻距离:水平")] public float maxDistance;

            /// <summary>
            /// The X offsets are multiplied by transform.right.x when used, so a ray origin set in
            /// front of the enemy stays in front after EnemyFlip turns it.
            /// </summary>
            public float view_offsetX;
            public float view_offsetY;
            public float view_distanceX;

            public float ground_offsetX;
            public float ground_offestY;
            public float ground_distanceY;

        }

        /// <summary>
        /// Chase values, copied once into State_Chase when it is constructed, the same way as
        /// patrol.
        /// </summary>
        [Tooltip("追击参数")] public Param_Chase chase;

        [System.Serializable]
        public struct Param_Chase
        {
            [Tooltip("追击预留距离")] public float gap_distance;
            [Tooltip("追击速度")] public float speed_chase;

            public float view_offsetX;
            public float view_offsetY;
            [Tooltip("追击最大距离")] public float vie_distanceX;
        }

        #endregion

        #region 状态机

        public EnemyAttackTrigger attackTrigger;

        private IEnemyFSM currentState;

        public enum StateKey
        {
            Idle,
            Partol,
            Chase,
            Attack
        }

        /// <summary>
        /// Runs OnExit on the old state before looking up the new one, then OnEnter. The null
        /// checks cover the first call from Start, when no state is set yet.
        /// </summary>
        public void ChangeState(StateKey action)
        {
            currentState?.OnExit();
            currentState = states[action];
            currentState?.OnEnter();
        }

        #endregion

        #region 状态类

        #region 状态类-巡逻状态

        /// <summary>
        /// Walks back and forth a fixed horizontal distance from where each leg starts, turning at
        /// that target, at a missing floor or at a wall, and hands over to chase once the player
        /// ray hits.
        /// </summary>
        public class State_Patrol : IEnemyFSM
        {
            EnemyTest thisEnemy;

            Param_Patrol data; //数据结构

            Rigidbody2D rig2d; //刚体

            #region 状态私有参数
            private RaycastHit2D hit_ground;
            private RaycastHit2D hit_player;
            private RaycastHit2D hit_wall;
            /// <summary>
            /// Either 1 or -1; it scales both the target offset and the patrol velocity.
            /// </summary>
            private float moveDirection = 1;
            private Vector2 targetPos;
            private Interfacefile.OnceFunc finalTarget;
            private Interfacefile.OnceFunc firstTarget;
            #endregion

            //初始化：设置数据参数
            public State_Patrol(EnemyTest enemyTest)
            {
                thisEnemy = enemyTest;
                data = enemyTest.patrol;
                rig2d = enemyTest.rig2d;
            }

            public void OnEnter()
            {
                //一些初始化////
                Debug.Log("patrol");
                // Resets both gates on every entry, so a patrol resumed after a chase computes a
                // fresh target from the current position.
                finalTarget.ReSet();
                firstTarget.ReSet();
            }

            public void OnExit()
            {
                
            }

            public void OnUpdate()
            {
                #region 检测
                //玩家的射线
          
                hit_player = RayCastFunc.RaycastView(rig2d.transform.position,
                   new Vector2(data.view_offsetX * rig2d.transform.right.x, data.view_offsetY), rig2d.transform.right, data.view_distanceX,
                       LayerMask.GetMask("Player"));
                //地面射线
                hit_ground = RayCastFunc.Raycast(rig2d.transform.position,
                  new Vector2(data.ground_offsetX * rig2d.transform.right.x, data.ground_offestY), Vector2.down, data.ground_distanceY,
                      LayerMask.GetMask("Ground"));
                //墙壁射线
                hit_wall = RayCastFunc.Raycast(rig2d.transform.position, 
                    new Vector2(data.ground_offsetX * rig2d.transform.right.x, data.ground_offestY), Vector2.down, data.ground_distanceY, 
                        LayerMask.GetMask("Wall"));
                #endregion 

                // Flip runs after the rays are cast, so the rays use the facing left by the
                // previous frame's velocity.
                thisEnemy.EnemyFlip();//翻转

                // Movement comes before the chase check, so the frame that spots the player still
                // sets a patrol velocity.
                MovePatrol(data.maxDistance);//执行维持

                ChangeToChase();//转换行为

            }

            //指定命令:开始位置偏移x distance  教程 pos.x+ dir * distance
            void MovePatrol(float distance)
            {
                //一次性：赋值
                firstTarget.DoOnly(() => { targetPos = rig2d.transform.position + moveDirection * new Vector3(distance, 0, 0); });
                // Only the x velocity is replaced, so gravity and jumps on y are kept.
                rig2d.velocity = new Vector2(moveDirection * data.speed_patrol, rig2d.velocity.y);
                //触碰到边界做动作
                if (Mathf.Abs(targetPos.x - rig2d.transform.position.x) <= 0.1f 
                    || hit_ground.collider == null
                    ||hit_wall.collider != null)
                {
                     // The turn flips direction and resets firstTarget, so the next MovePatrol
                     // call computes a new target the other way. Example: at x=2 with distance 5,
                     // the target is 7. The turn triggers once x is within 0.1 of it, then the
                     // next target is about 2.
                     finalTarget.DoOnly(() => {  moveDirection = -moveDirection; firstTarget.ReSet(); });
                   
                }
                else
                {
                    // Resets the turn gate once the enemy is clear of every boundary, so the next
                    // boundary can trigger a turn again.
                    finalTarget.ReSet();
                }
            }
            //获取转换
            void ChangeToChase()
            {
                // RaycastHit2D converts to true only when the ray hit a collider on the Player
                // layer.
                if (hit_player)
                {
                    thisEnemy.ChangeState(StateKey.Chase);
                }
            }
        }

        #endregion

        #region 状态类-追逐状态
        /// <summary>
        /// Follows the player along x while the forward ray keeps hitting them, and drops back to
        /// patrol as soon as it misses.
        /// </summary>
        public class State_Chase : IEnemyFSM
        {
            EnemyTest thisEnemy;

            Param_Chase data; //数据结构

            Rigidbody2D rig2d; //刚体

            #region 状态私有参数
            private RaycastHit2D hit_player;
            #endregion

            //初始化：设置数据参数
            public State_Chase(EnemyTest enemyTest)
            {
                thisEnemy = enemyTest;
                data = enemyTest.chase;
                rig2d = enemyTest.rig2d;
            }

            public void OnEnter()
            {
                //一些初始化////
                Debug.Log("chase");
            }

            public void OnExit()
            {
                
            }

            public void OnUpdate()
            {
                #region 检测
                //玩家的射线
                hit_player = RayCastFunc.RaycastView(rig2d.transform.position,
                   new Vector2(data.view_offsetX * rig2d.transform.right.x, data.view_offsetY), rig2d.transform.right,
                       data.vie_distanceX, LayerMask.GetMask("Player"));
                #endregion

                if (hit_player.collider != null)
                {
                    Chase(hit_player.collider.transform.position);//追击
                }

                // The chase has no memory: a single frame in which the player is outside the ray
                // sends the enemy back to patrol.
                if (hit_player.collider == null)//没目标？执行巡逻
                {
                    thisEnemy.ChangeState(StateKey.Partol);
                }

                // EnemyFlip still runs after a switch to patrol, using the velocity this state
                // left.
                thisEnemy.EnemyFlip();//翻转
            }

            //追击执行
            void Chase(Vector2 target)
            {

                // Moves only when the horizontal gap is larger than gap_distance, and otherwise
                // stops. Example: with a gap of 1 and the player at x=5, an enemy at 3 moves right
                // (5-3=2), while an enemy at 4.5 stops.
                if (target.x - rig2d.position.x > data.gap_distance)
                {
                    rig2d.velocity = new Vector2(data.speed_chase, rig2d.velocity.y);
                }
                else if (rig2d.position.x - target.x > data.gap_distance)
                {
                    rig2d.velocity = new Vector2(-data.speed_chase, rig2d.velocity.y);
                }
                else
                    rig2d.velocity = new Vector2(0, rig2d.velocity.y);
            }
        }



        #endregion

        #region 状态类-空状态
        /// <summary>
        /// Does nothing each frame, so the enemy keeps whatever velocity it had when it entered
        /// this state.
        /// </summary>
        public class State_Idle : IEnemyFSM
        {
            EnemyTest thisEnemy;

            Rigidbody2D rig2d; //刚体

            #region 状态私有参数

            #endregion

            //初始化：设置数据参数
            public State_Idle(EnemyTest enemyTest)
            {
                thisEnemy = enemyTest;
                rig2d = enemyTest.rig2d;
            }

            public void OnEnter()
            {
            }

            public void OnExit()
            {
                
            }

            public void OnUpdate()
            {




            }
        }

        #endregion
        #endregion


        #region 运行+调用方法

        /// <summary>
        /// Filled once in Start. ChangeState indexes it directly, so only keys added there can be
        /// switched to.
        /// </summary>
        Dictionary<StateKey, IEnemyFSM> states = new Dictionary<StateKey, IEnemyFSM>(); //状态机存储列表

        void Start()
        {
            base.Start();
            states.Add(StateKey.Idle, new State_Idle(this));
            states.Add(StateKey.Partol, new State_Patrol(this));
            states.Add(StateKey.Chase, new State_Chase(this));
            // Must come after the Add calls, because ChangeState reads the dictionary.
            ChangeState(StateKey.Partol);
        }

        void Update()
        {
            base.Update();
            // Death is checked before the state tick. Damage applied since the last frame is acted
            // on here.
            Die();
            currentState?.OnUpdate();
        }

        void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Leaves the rotation unchanged at zero x velocity, so a stopped enemy keeps its last
        /// facing. A y rotation of -180 makes transform.right point left, and the rays read that.
        /// </summary>
        public void EnemyFlip()
        {
            if (rig2d.velocity.x < 0)
            {
                rig2d.transform.rotation = Quaternion.Euler(0, -180, 0);
            }
            if (rig2d.velocity.x > 0)
            {
                rig2d.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }

        public void Die()
        {
            if (health <= 0)
            {
                // Clears isRebirth before deactivating, and uses SetActive(false) rather than
                // destroying the object.
                isRebirth = false;
                gameObject.SetActive(false);
            }
        }
        //实现伤害接口
        public void TakeDamage(int damage, Interfacefile.Enum_damagetype type, bool backstab)
        {
            // Damage is doubled only when the caller flags a backstab and the facing check agrees.
            // Example: 10 becomes 20, and the log shows the doubled value.
            if (BackStab() && backstab)//背刺判定
            {
                damage *= 2;
            }
            Debug.Log(string.Format("对象:{0}, 伤害类型:{1}, 值:{2},背刺:{3}", gameObject.name, type, damage, backstab));
            // A damage type not listed here leaves health and animation unchanged.
            switch (type)
            {
                case Interfacefile.Enum_damagetype.normal:
                    NormalHurt(damage);//普通伤害
                    break;
                case Interfacefile.Enum_damagetype.poison:
                    PoisonHurt(damage);//毒伤
                    break;
                case Interfacefile.Enum_damagetype.fired:
                    FireHurt(damage);//火伤
                    break;
            }

        }

        /// <summary>
        /// 背刺判定:玩家面朝方向等于怪物面朝方向返回true ，反之flase
        /// </summary>
        /// <returns></returns>
        bool BackStab()
        {
            // Equal right.x means the player and the enemy face the same way, so the player is
            // striking from behind. The comparison is exact, and the rotations EnemyFlip sets keep
            // right.x near 1 or -1.
            if (rig2d.transform.right.x == PlayerData.singleton.transform.right.x)
            {
                return true;
            }
            else
                return false;

        }

        void NormalHurt(int damage)//普通伤害
        {
            animator.Play("guard_hurt");//播放状态动画
            // Health is not clamped and can go below zero. Die handles that on the next Update.
            health -= damage;//状态变化
        }
        void PoisonHurt(int damage)//毒伤
        {
            animator.Play("guard_poison");//播放状态动画
            health -= damage;//状态变化
        }
        void FireHurt(int damage)//火伤
        {
            animator.Play("guard_fired");//播放状态动画
            health -= damage;//状态变化
        }



        /// <summary>
        /// 攻击状态
        /// </summary>
        void AttackDamage()
        {
            // Only plays the animation and applies no damage. Hits come from attackTrigger, which
            // OpenAttackTrigger and CloseAttackTrigger toggle.
            animator.Play("guard_attack");
        }

        public void OpenAttackTrigger()
        {
            // An unassigned trigger is skipped silently, so these calls are harmless on enemies
            // without one.
            if (attackTrigger != null)
                attackTrigger.OpenAttackTrigger();
        }
        public void CloseAttackTrigger()
        {
            if (attackTrigger != null)
                attackTrigger.CloseAttackTrigger();
        }


        #endregion

    }

}
