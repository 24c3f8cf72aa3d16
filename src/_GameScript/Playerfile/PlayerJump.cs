/*
 * Jump handling run by PlayerManager.JumpEvent, with an input buffer and coyote time. While
 * grounded, the coyote deadline keeps moving to coyotetime past now. A Jump press sets the buffer
 * deadline to delaytime past now. A jump sets vertical speed to data.JumpSpeed when grounded
 * before the buffer deadline, or when Jump is pressed before the coyote deadline. JumpAnimation
 * runs on the same event and shows the jump pose while rising.
 */
using UnityEngine;
using Datafile;
using Interfacefile;

namespace Playerfile
{
    public class PlayerJump : Player,IOtherEvent
    {
        [TooltipAttribute("预输入缓冲时间")]
        [SerializeField]
        float delaytime = 0.15f;
        [TooltipAttribute("土狼时间")]
        [SerializeField]
        float coyotetime = 0.1f;

        /// <summary>
        /// Absolute Time.time deadlines, not countdowns.
        /// </summary>
        float delayTimer,coyoteTimer;

        private void OnEnable()
        {
            PlayerManager.JumpEvent.Action += Jump;//subscribe(订阅)
            PlayerManager.JumpEvent.Action += JumpAnimation;
        }
        private void OnDisable()
        {
            PlayerManager.JumpEvent.Action -= Jump;//unsubscribe(退订)
            PlayerManager.JumpEvent.Action -= JumpAnimation;
        }

        public void Jump()
        {
            //土狼时间
            if (CheckGround())
            {
                coyoteTimer = Time.time + coyotetime;
            }

            //输入缓冲
            if (Input.GetButtonDown("Jump"))
            {
                delayTimer = Time.time + delaytime;
            }

            //限制跳跃条件
            if ((CheckGround() && Time.time < delayTimer)
                || (Input.GetButtonDown("Jump") && Time.time < coyoteTimer))
            {
                // Horizontal speed is kept; only y is replaced.
                rig2d.velocity = new Vector2(rig2d.velocity.x, data.JumpSpeed);
            }
          
        }

        //jump Animation
        private void JumpAnimation()
        {
            if (rig2d.velocity.y > 0)
            {
                animator.SetBool("isJump",true);
            }
            else
            {
                animator.SetBool("isJump", false);
            }
        }


       
        //collision check
        bool CheckGround()
        {
            return PlayerManager.singleton.CheckGround();
        }

        public void OtherEvent(bool bval)
        {
            //nothing
        }

    }

}
