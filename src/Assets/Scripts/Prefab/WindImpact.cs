/*
 * Pushes enemies away from the wind's centre, applying an impulse of size impulse along the unit
 * direction from this object to the entering collider.
 */
using UnityEngine;
using Interfacefile;

namespace PrefabControlfile
{
    public class WindImpact : MonoBehaviour
    {
        [SerializeField][Tooltip("冲击力")] private float impulse;//冲击

        void OnTriggerEnter2D(Collider2D other)
        {
            // A collider at the exact centre normalizes to a zero vector, so it gets no push.
            Vector3 norvec = (other.transform.position - transform.position).normalized;
            if (other.CompareTag("Enemy"))
            {
                other.GetComponent<Rigidbody2D>().AddForce(impulse * norvec, ForceMode2D.Impulse);
            }
        }
    }
}
