/*
 * Shared combat and resource contracts, plus two small helpers used by the player code. Damage
 * dealers such as enemy hitboxes call ITakeDamage.TakeDamage with an Enum_damagetype, and
 * PlayerState implements it along with the MP and SEN interfaces. OnceFunc is a struct holding one
 * flag, which lets a block run once when a state changes instead of every frame. TimerFunc
 * measures durations against Time.time after RestTimer arms it.
 */
using UnityEngine;

namespace Interfacefile
{
    //玩家接收伤害类型接口
    public enum Enum_damagetype//攻击类型
    {
        normal,//普通
        poison,//毒
        dark,//黑暗
        fired//火
    };

    public  interface ITakeDamage
    {
        void TakeDamage(int damage, Enum_damagetype type,bool backcstab);//带背刺判定的伤害类型
    }

    public interface IAttackDamage
    {
        void AttackDamage(Collider2D collider2 );
    }

    //玩家接收恢复魔量接口
    public interface ITakeMP
    {
        void AddMP(int val);
        void CostMP(int val);
    }

    //玩家接收恢复体力接口
    public interface ITakeSEN
    {
        void AddSEN(int val);
        void CostSEN(int val);
    }

    /// <summary>
    /// 其他事件接口
    /// </summary>
    public interface IOtherEvent
    {
        void OtherEvent(bool enable);//事件开关
    }


    //使用一次性函数
    public struct OnceFunc
    {
       /// <summary>
       /// Being a struct, each field or copy carries its own flag. The flag starts false, so the
       /// first DoOnly runs. Callers must call the methods on the stored field, not on a copy, for
       /// the flag to stick.
       /// </summary>
       bool  isExectued;

        public void DoOnly(System.Action func)
        {
            if (!isExectued)
            {
                func?.Invoke();
                isExectued = true;
            }
        }

        public void DoMany(float times,System.Action func)
        {
            if (!isExectued)
            {
                // times is a float, so the loop runs ceil(times) times. With 2.5 it runs at i = 0,
                // 1 and 2, and sets the flag at i = 2 because 2 >= 1.5. With 0 or less it never
                // runs and the flag stays false.
                for (int i = 0; i < times; i++)
                {
                    func?.Invoke();
                    if(i>=times-1)
                    {
                        isExectued = true;
                    }
                }
            }
            
            
        }

        public void ReSet()
        {
           isExectued = false;
        }

        public void Lock()
        {
            isExectued = true;
        }
    }

    //定时器函数
    public class TimerFunc
    {
        public float timer;
        public float looptimer;
        //是否开始计时？
        bool isStart;


       /// <summary>
       /// Arms the timer from the current time. Before and After both return false until this is
       /// called, and again after CloseTimer.
       /// </summary>
       public void RestTimer()
       {
            timer = Time.time;
            isStart = true;

        }

        public bool Before(float duration, System.Action action)//指定动画
        {
            if (Time.time < timer +duration && isStart)
            {
                action?.Invoke();
                return true;
            }
            return false;
        }

        public bool After(float duration, System.Action action)//指定动画
        {
            if ( Time.time >= timer+duration && isStart)
            {
                action?.Invoke();
                return true;
            }
            
            return false;
        }

        public float GetResultPercent(float timer,float duration)
        {
            // The timer parameter hides the field. For example, timer 10, now 9 and duration 2
            // give 0.5, and once now passes timer the result clamps to 0.
            return Mathf.Clamp((timer - Time.time) / duration, 0, int.MaxValue);
        }

        public float DoLoop(float duration, System.Action action)
        {
            // Does not check isStart. The return value adds duration to the new looptimer, so
            // firing at t = 5 with duration 2 sets looptimer to 7 and returns 4.
            if (Time.time>= looptimer)
            {
                action();
                looptimer = Time.time + duration;
            }
            return Mathf.Clamp( looptimer+ duration - Time.time, 0, int.MaxValue);
        }
        
        public void CloseTimer()
        {
            isStart = false;
        }

    }

   
}
