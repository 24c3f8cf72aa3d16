/*
 * A debuff that sits as a child of an enemy. After its timer runs for duration, it deals damage to
 * the parent through ITakeDamage. If the parent's Enemy health is still above zero, it spawns
 * sen._amount copies of sen._obj around the parent and destroys itself. If the component is
 * disabled while that health is zero or below, it spawns the mp objects instead. Both spawn paths
 * place objects with CalRandomPos.
 */
using UnityEngine;
using System;
using Interfacefile;
using Datafile;
using Enemyfile;

namespace PrefabControlfile
{
    public class DarkEyesBUFF : MonoBehaviour
    {
        /// <summary>
        /// Pairs a prefab with the number of copies handed to DoMany.
        /// </summary>
        [Serializable]
        private struct particle{
            public GameObject _obj;
            public float _amount;
        }

        [SerializeField] private float duration;
        [SerializeField] private particle sen;
        [SerializeField] private particle mp;
        [SerializeField] private int damage;
        [SerializeField] private Enum_damagetype dmgtype;
        private OnceFunc onceFunc;
        TimerFunc timerFunc=new TimerFunc();

        void Start()
        {
            // The parent's search also finds this instance, so a count above one means the enemy
            // already has the debuff; the newcomer destroys itself and the existing one keeps its
            // timer.
            if (transform.parent.GetComponentsInChildren<DarkEyesBUFF>().Length > 1)
                Destroy(gameObject);

            timerFunc.RestTimer();
        }
        private void Update()
        {
            timerFunc.After(duration, () =>
            {
                transform.parent.GetComponent<ITakeDamage>().TakeDamage(damage, dmgtype,false);

                // A parent left at zero health or below skips this branch, and the mp spawn in
                // OnDisable covers that case.
                if (transform.parent.GetComponent<Enemy>().health > 0)
                {
                    
                    onceFunc.DoMany(sen._amount, () => {
                        GameObject sen_obj=Instantiate(sen._obj);
                        sen_obj.transform.position = CalRandomPos();
                        }
                    );

                    Destroy(gameObject);
                }
            });
        }

        private void OnDisable()
        {
            if (transform.parent.GetComponent<Enemy>().health <= 0)
            {
                onceFunc.DoMany(mp._amount, () => {
                    GameObject mp_obj=Instantiate(mp._obj);
                    mp_obj.transform.position = CalRandomPos();
                    }
                );

                Destroy(gameObject);
            }
        }

        private Vector2 CalRandomPos()
        {
            // Each axis is offset uniformly in -1..1. A parent at (3,2) gives a point in the
            // square x 2..4, y 1..3, and the Vector2 cast puts z at 0.
            return (Vector2)transform.parent.position + new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
        }
    }
}
