/*
 * A base for magic skills that splits the Magic button into short and long presses with
 * buttonTimer. It implements IOtherEvent by switching the player's move, jump, attack and flip
 * events together.
 */
using System;
using UnityEngine;
using Playerfile;
using Datafile;
using Interfacefile;

namespace Skillfile
{
    public class MagicBase:IOtherEvent
    {
        public TimerFunc buttonTimer = new TimerFunc();
        protected bool onLongPress;//判断长按

        //按键持续时间(Duration,值越大就是玩家体验长按所需要的时间越长,长按出的效果为持续出长按效果),其余用于计算MP消耗比例,以及CD的快慢
        protected void DoPressAction(float Duration, Action<float,int> shortPressAction,float shortCD,int shortCost,Action<float, int> longPressAction, float castTime, int longCost)
        {
            if (Input.GetButtonDown("Magic"))
            {
                buttonTimer.RestTimer();
                onLongPress = true;
            }

            // On release the short action goes to Before with Duration, measured from the reset on
            // press.
            if (Input.GetButtonUp("Magic"))
            {
                buttonTimer.Before(Duration, () => { shortPressAction?.Invoke(shortCD,shortCost); });
                onLongPress = false;
            }

            // After is checked on every call, not just on release, and onLongPress is not read
            // here. The long action gets castTime + Duration, so castTime 1 and Duration 0.5 pass
            // 1.5.
            buttonTimer.After(Duration,()=> { longPressAction?.Invoke(castTime + Duration,longCost); });
        }

        /// <summary>
        /// False turns off all four player events at once, and true restores them.
        /// </summary>
        public void OtherEvent(bool bval)
        {
            PlayerManager.MoveEvent.IsEnabled = bval;
            PlayerManager.JumpEvent.IsEnabled = bval;
            PlayerManager.AttackEvent.IsEnabled = bval;
            PlayerManager.FlipEvent.IsEnabled = bval;
        }
    }
}
