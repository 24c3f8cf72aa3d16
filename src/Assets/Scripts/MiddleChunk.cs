/*
 * Turns triggers between chunks into scripted player moves. Each instance is given a direction.
 * When a collider enters, Controller sends it to the matching handler, and each handler checks
 * tags itself. Left and Right ask PerformController to slide the player from fixedPos by distanceX
 * over moveX_Time. Up uses two player colliders: the body sprite entering calls onceJump.Lock, the
 * head entering passes a PerformController jump to onceJump.DoOnly, and the head leaving calls
 * ReSet. Start reads PlayerManager.singleton, so that must exist before this Start runs.
 */
using UnityEngine;
using Playerfile;
using Interfacefile;

namespace Chunkfile
{
    // 过区块后移位
   public enum Location{
       Left, Right, UP, Down
   }
    // 挂在中间区块上方
    public class MiddleChunk : MonoBehaviour
    {
        /// <summary>
        /// Set per instance in the scene; it picks the handler Controller runs on each trigger
        /// entry.
        /// </summary>
        public Location location;
        private Animator playerAnimator;
        private Transform playerTrans;
        private OnceFunc onceJump;

        [Tooltip("设置初始点")] public Vector2 fixedPos;
        [Tooltip("移动动画的距离")] public float distanceX;
        [Tooltip("移动动画的时间")] public float moveX_Time;
        [Tooltip("力的大小")] public float jumpForce;
        [Tooltip("力的角度")] public float jumpAngles;
        
        [Tooltip("Y轴偏移量")] public float jumpOffsetY;
        [Tooltip("冻结玩家控制的时间")] public float jumpFreezetime;

        void Start()
        {
            playerAnimator = PlayerManager.singleton.animator;
            playerTrans = PlayerManager.singleton.player_parent.transform;
        }
        
        void OnTriggerEnter2D(Collider2D other)
        {
            Controller(other);
        }
        void OnTriggerExit2D(Collider2D other)
        {
            // Only the head collider leaving calls ReSet; the body sprite leaving does nothing
            // here.
            if(other.CompareTag(IString.TAG_PlayerHead)){
                onceJump.ReSet();
            }
        }
        // 过区块触发左右移动
        public void Controller(Collider2D other)
        {
            switch(location)
            {
                case Location.Left:
                {
                    LeftMove(other);
                    break;
                }
                case Location.Right:
                {
                    RightMove(other);
                    break;
                }
                case Location.UP:
                {
                    UpMove(other);
                    break;
                }
                case Location.Down:
                {
                    DownMove(other);
                    break;
                }
            }
        }
        // 向左
        private void LeftMove(Collider2D other)
        {
            if(other.CompareTag(IString.TAG_PlayerSprie))
            {   
                // Left and Right differ only in the sign of distanceX. With distanceX 3, this
                // moves the player 3 units left, and RightMove moves it 3 units right.
                PerformController.singleton.PlayerMoveX(fixedPos, -distanceX, moveX_Time);
            }
        }
        // 向右
        private void RightMove(Collider2D other)
        {
            if(other.CompareTag(IString.TAG_PlayerSprie))
            {
                PerformController.singleton.PlayerMoveX(fixedPos, distanceX, moveX_Time);
            }
        }
        // 向上
        private void UpMove(Collider2D other)
        {
            // Body and head arrive as separate trigger events, so both tag checks run on every
            // entry, each for its own collider.
            if(other.CompareTag(IString.TAG_PlayerSprie)){
                onceJump.Lock();
            }
            if(other.CompareTag(IString.TAG_PlayerHead))
            {
                onceJump.DoOnly( ()=>{
                    // The jump is anchored to this trigger's x position, not the player's, along
                    // with the configured angle, force, Y offset and freeze time.
                    PerformController.singleton.PlayerJumpY(jumpAngles, jumpForce, jumpOffsetY, gameObject.transform.position.x, jumpFreezetime);
                });
            }
        }
        // 向下
        private void DownMove(Collider2D other)
        {

        }
    }
}
