/*
 * Horizontal running: Run and RunAnimControl subscribe to MoveEvent, which PlayerManager runs each
 * physics step, so both stop whenever that event is disabled.
 */
using UnityEngine;

namespace Playerfile
{ 
    public class PlayerMove : Player, Interfacefile.IOtherEvent
    {
        private void OnEnable()
        {
            PlayerManager.MoveEvent.Action += Run;
            PlayerManager.MoveEvent.Action += RunAnimControl;
        }

        private void OnDisable()
        {
            PlayerManager.MoveEvent.Action -= Run;
            PlayerManager.MoveEvent.Action -= RunAnimControl;
        }

        //玩家运动
        public void Run()
        {
            // GetAxisRaw gives -1, 0 or 1 for keys, so with RunSpeed 5, holding left sets x
            // velocity to -5 while y velocity is kept. x is rewritten every step, which overrides
            // other horizontal forces while MoveEvent is on.
            runAmount = Input.GetAxisRaw("Horizontal") * data.RunSpeed;
            rig2d.velocity = (new Vector2(runAmount , rig2d.velocity.y));
        }

        //控制动画
        private void RunAnimControl()
        {
            // Subscribed after Run, so it reads this step's runAmount. The run animation plays
            // only with horizontal input and zero vertical velocity.
            if (runAmount != 0 && rig2d.velocity.y == 0)
            {
                animator.SetBool("isRun", true);
            }
            else
            {
                animator.SetBool("isRun", false);
            }
        }

        public void OtherEvent(bool bval)
        {
            
        }


        #region private val
        private float runAmount;//运动量
        #endregion
    }

}
