/*
 * Controls a fireball's blast collider. The collider starts disabled and is switched by
 * OpenTrigger and CloseTrigger, and DestroyThis removes the assigned parent object rather than
 * only this one.
 */
using UnityEngine;
using Interfacefile;
using Playerfile;

namespace PrefabControlfile
{
    public class FireballSprite : MonoBehaviour
    {
        [SerializeField] private Collider2D boomTrigger;
        [SerializeField] private GameObject parent;

        // Start is called before the first frame update
        void Start()
        {
            // Starts off so the blast hits nothing until OpenTrigger runs.
            boomTrigger.enabled = false;
        }

        public void OpenTrigger()
        {
            boomTrigger.enabled = true;
        }

        public void CloseTrigger()
        {
            boomTrigger.enabled = false;
        }

        public void DestroyThis()
        {
            Destroy(parent);
        }
    }
}
