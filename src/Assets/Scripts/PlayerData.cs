/*
 * Holds the player's live stats and position, and converts them to and from a serializable
 * snapshot. _PlayerData is the plain record. PlayerData is the scene component, and it claims a
 * static singleton on Awake. Save_PlayerData copies the six stat fields and the position into a
 * new record, and Load_PlayerData writes one back.
 */
using UnityEngine;

namespace Datafile
{
    // 存储玩家数据，可序列化
    [System.Serializable]
    public class _PlayerData
    {
        public int _curHP;
        public int _maxHP;
        public int _curMP;
        public int _maxMP;
        public int _curSEN;
        public int _maxSEN;
        public Vector2 _palyerPos;
    }
    
    public class PlayerData : MonoBehaviour
    {
        public static PlayerData singleton;
        [SerializeField, Tooltip("当前生命")] private int curHP;
        /// <summary>
        /// The setter clamps to 0..maxHP, so with maxHP 32, 40 stores 32 and -3 stores 0. Changing
        /// MaxHP later does not re-clamp curHP.
        /// </summary>
        public int CurHP { get { return curHP; } set { curHP = Mathf.Clamp(value, 0, maxHP); } }
        /// <summary>
        /// Range only limits the inspector slider; the MaxHP setter accepts any value.
        /// </summary>
        [SerializeField, Tooltip("生命上限"), Range(1, 32)] private int maxHP;
        public int MaxHP { get { return maxHP; } set { maxHP = value; } }

        [SerializeField, Tooltip("当前蓝量")] private int curMP;
        public int CurMP { get { return curMP; } set { curMP = Mathf.Clamp(value, 0, maxMP); } }
        [SerializeField, Tooltip("最大蓝量")] private int maxMP;
        public int MaxMP { get { return maxMP; } set { maxMP = value; } }

        [SerializeField, Tooltip("当前SEN")] private int curSEN;
        public int CurSEN { get { return curSEN; } set { curSEN = Mathf.Clamp(value, 0, maxSEN); } }
        [SerializeField, Tooltip("最大SEN")] private int maxSEN;
        public int MaxSEN { get { return maxSEN; } set { maxSEN = value; } }
        [SerializeField, Tooltip("跳跃参数")] private float jumpSpeed;
        /// <summary>
        /// Only the getter has an effect: the private setter ignores its value, so jumpSpeed is set
        /// only from serialized data.
        /// </summary>
        public float JumpSpeed { get { return jumpSpeed; } private set { return; } }
        [SerializeField, Tooltip("移动速度")] private float runSpeed;
        public float RunSpeed { get { return runSpeed; } private set { return; } }

        [SerializeField, Tooltip("玩家平A默认伤害")] private int damage_default;
        public int Damage_default { get { return damage_default; } private set { return; } }

        void Awake()
        {
            if(singleton == null)
            {
                singleton = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void Load_PlayerData(_PlayerData data)
        {
            try
            {
                // The backing fields are written directly, so loaded values bypass the clamping
                // setters.
                curHP = data._curHP;
                maxHP = data._maxHP;
                curMP = data._curMP;
                maxMP = data._maxMP;
                curSEN = data._curSEN;
                maxSEN = data._maxSEN;
                // The Vector2 widens to a Vector3 with z = 0.
                transform.position = data._palyerPos;
            }
            catch
            {
            }
            return;
        }

        public _PlayerData Save_PlayerData()
        {
            // The record is created outside the try, so a record is returned even if copying stops
            // partway.
            _PlayerData playerData = new _PlayerData();
            try
            {
                playerData._curHP = this.curHP;
                playerData._maxHP = this.maxHP;
                playerData._curMP = this.curMP;
                playerData._maxMP = this.maxMP;
                playerData._curSEN = this.curSEN;
                playerData._maxSEN = this.maxSEN;
                // The position is narrowed to Vector2, so z is not saved.
                playerData._palyerPos = transform.position;
            }
            catch
            {
            }
            return playerData;
        }
    }
}
