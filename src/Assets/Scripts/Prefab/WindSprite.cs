/*
 * The wind's collider starts disabled and is switched by OpenTrigger and CloseTrigger, while
 * DestroyThis removes the parent object.
 */
using UnityEngine;

namespace PrefabControlfile
{
    public class WindSprite : MonoBehaviour
    {
        [SerializeField] private Collider2D collider2d;

        // Start is called before the first frame update
        void Start()
        {
            collider2d.enabled = false;
        }

        void OpenTrigger()
        {
            collider2d.enabled = true;
        }

        void CloseTrigger()
        {
            collider2d.enabled = false;
        }

        void DestroyThis()
        {
            // Destroying the parent takes this child with it.
            Destroy(transform.parent.gameObject);
        }
    }
}
