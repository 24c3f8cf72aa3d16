/*
 * Hides the in-game menu at start and toggles it with Escape each frame. BackToTitle forwards to
 * SceneController only when one exists.
 */
using UnityEngine;
using UnityEngine.UI;
using SystemControllerfile;

namespace UIfile
{
    public class Main_UI : MonoBehaviour
    {
        public GameObject Menu;
        // Use this for initialization
        void Start()
        {
            Menu.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
            MenuControl();
        }

        public void BackToTitle()
        {
            if (SceneController.singleton != null)
            {
                SceneController.singleton.BackToTitle();
            }
        }

        public void MenuControl()
        {
            // The toggle flips the menu's own activeSelf flag, so it changes even while a parent
            // is inactive.
            if(Input.GetKeyDown(KeyCode.Escape) && Menu != null)
                Menu.SetActive(!Menu.activeSelf);
        }
    }
}
