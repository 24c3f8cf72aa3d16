/*
 * Bonfire checkpoint. While the player holds Interact inside its trigger, the bonfire is marked
 * lit, refills the player's HP and opens the bonfire panel; leaving the trigger closes the panel.
 * _FireData is the plain serializable record used to save and restore a bonfire's number, map name
 * and lit flag through Save_FireData and Load_FireData.
 */
using UIfile;
using UnityEngine;

namespace Datafile
{
    [System.Serializable]
     public class _FireData
    {
        public int _number;
        public string _name_map;
        public bool _isLighted;
        /// <summary>
        /// pos is not copied by Save_FireData or Load_FireData.
        /// </summary>
        private Vector2 pos;
    }
    public class FireData : MonoBehaviour
    {
        [Tooltip("序号")]public int number;
        [Tooltip("所在地名")]public string name_map;
        [Tooltip("是否激活")]public bool isLighted;
        [Tooltip("篝火UI画布")] Vector2 pos;

        private void Awake()
        {
            // A point two units above the bonfire.
            pos = new Vector2(transform.position.x, transform.position.y + 2);
        }

        void FirstLight()
        {
           
        }

        void Light()
        {
            // FirstLight and the log message happen only on the first lighting; the HP refill
            // happens on every call.
            if (!isLighted)
            {
                FirstLight();
                Debug.Log("congratulations 你解锁了一个篝火!!!");
            }

            isLighted = true;
            PlayerData.singleton.CurHP = PlayerData.singleton.MaxHP;
        }

        void OpenPanelUI()
        {
            if (FirePanel.singleton != null)
            {
                FirePanel.singleton.OpenPanelUI(transform.position);
            }
        }

        void ClosePanelUI()
        {
            if (FirePanel.singleton != null)
            {
                FirePanel.singleton.ClosePanelUI();
            }
        }

        private void OnTriggerStay2D(Collider2D other)
        {
            // GetButton is true for every step the button is held, so Light and OpenPanelUI repeat
            // each physics step while the player holds Interact.
            if (other.CompareTag("PlayerSprite") && Input.GetButton("Interact"))
            {
                Light();
                OpenPanelUI();
            }
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            // Skipped when this bonfire is inactive, as when it is being disabled.
            if (other.CompareTag("PlayerSprite")&&gameObject.activeInHierarchy)
            {
                ClosePanelUI();
            }
        }

        public void Load_FireData(_FireData data)
        {
            // If data is null, the first read throws and is caught, leaving all three fields
            // unchanged.
            try
            {
                number = data._number;
                name_map = data._name_map;
                isLighted = data._isLighted;
            }
            catch 
            {

               
            }
            
        }

        public _FireData Save_FireData()
        {
            // A new record is returned on every call, even when copying fails.
            _FireData data = new _FireData();
            try
            {
                data._number = number;
                data._name_map = name_map;
                data._isLighted = isLighted;
            }
            catch 
            {

            }
            return data;
        }
    }
}
