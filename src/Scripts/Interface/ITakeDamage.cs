using UnityEngine;

namespace Interfacefile
{
    // 伤害类型枚举
    public enum Enum_damagetype
    {
        normal, poison, fired
    }

    internal interface IAttackDamage
    {
        void AttackDamage(Collider2D collison);
    }

    internal interface IOtherEvent
    {
        void OtherEvent(bool bval);
    }

    // 受伤接口
    // 增加了是否为背刺的参数，用于反击或收益
    internal interface ITakeDamage
    {
        void TakeDamage(int damage, Enum_damagetype type, bool bakcstab);
        void Die();
    }

    // 蓝量MP接口
    internal interface ITakeMP
    {
        void AddMP(int val);
        void CostMP(int val);
    }
    // SEN行气值接口
    internal interface ITakeSEN
    {
        void AddSEN(int val);
        void CostSEN(int val);
    }
}
