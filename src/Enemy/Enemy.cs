/*
 * Abstract base for enemies. It holds health, returns to its spawn point with full health whenever
 * it is disabled, and deals repeated contact damage to the player. The trigger callbacks remember
 * the PlayerState collider touching the enemy, and Update hits that collider every
 * time_damage_touch seconds.
 */
using Datafile;
using Interfacefile;
using UnityEngine;

namespace Enemyfile
{
    public abstract class Enemy : MonoBehaviour
    {
        public int maxHealth;//最大生命值
        public int health;//生命值

        [Tooltip("触碰伤害")] public int damage_touch;
        [Tooltip("触碰判定间隔")] public float time_damage_touch;
        private float timer;

        [Tooltip("是否复活")] public bool isRebirth = false;

        Vector2 orignalPos;

        protected Animator animator;        //动画
        protected Rigidbody2D rig2d;        //刚体


        #region 通用方法
        protected void Awake()
        {
            animator = GetComponent<Animator>();
            rig2d = GetComponent<Rigidbody2D>();
        }

        protected void Start()
        {
            // Overrides the inspector value, so every enemy that reaches Start is reset when
            // disabled.
            isRebirth = true;
            orignalPos = transform.position;
            health = maxHealth;
        }

        protected void Update()
        {
            //触碰持续伤害
            if (timer<Time.time)
            {
                // With time_damage_touch set to 1, a player who stays inside from t = 3 takes
                // damage at t = 3, 4, 5 and so on.
                timer = Time.time + time_damage_touch;
                target_collider?.GetComponent<ITakeDamage>().TakeDamage(damage_touch, Enum_damagetype.normal, false);
            }
        }

        protected void OnDisable()
        {
            Rebirth();
        }

        //复活
        void Rebirth()
        {
            if (isRebirth)
            {
              
              health = maxHealth;
              transform.position = orignalPos;
            }
        
        }
        #endregion
        #region 触碰玩家持续伤害
        Collider2D target_collider;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("PlayerState"))
            {
                target_collider = other;
                // Zeroing the timer makes the next Update hit at once instead of waiting out an
                // earlier interval.
                timer = 0;
            }
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            if (other.CompareTag("PlayerState"))
            {
                target_collider = null;
            }
        }
        #endregion
    }

}
