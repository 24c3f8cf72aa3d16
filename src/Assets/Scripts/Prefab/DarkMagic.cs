/*
 * A spell area that, when an Enemy-tagged collider enters its trigger, attaches an eyesBUFF
 * instance as that enemy's child and raises it 1.5 units; DestroyThis removes the spell.
 */
using UnityEngine;
using Enemyfile;
using Datafile;

namespace PrefabControlfile
{
    public class DarkMagic : MonoBehaviour
    {
        public GameObject eyesBUFF;
        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Enemy"))
            {
                Instantiate(eyesBUFF,other.transform).transform.position+=new Vector3(0,1.5f,0);
            }
        }

        private void DestroyThis()
        {
            Destroy(gameObject);
        }
    }
}
