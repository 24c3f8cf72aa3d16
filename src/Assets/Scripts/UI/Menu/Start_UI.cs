/*
 * Title-screen handlers: LoadSave passes a slot index to SceneController if one exists, and
 * OnExitGame quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using SystemControllerfile;

namespace UIfile
{
    public class Start_UI : MonoBehaviour
    {
        public void LoadSave(int index)
        {
            if(SceneController.singleton!=null)
                SceneController.singleton.LoadGame(index);
        }

        public void OnExitGame()
        {
            Application.Quit();
        }
    }
}
