/*
 * Keeps one scene controller alive across scene loads and moves between the title and main scenes.
 * Loading builds the save name from the index, waits for the main scene, then asks the
 * SaveController found by tag to load. Returning to the title saves first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Configfile;
using DG.Tweening;

namespace SystemControllerfile
{
    public class SceneController : MonoBehaviour
    {
        public static SceneController singleton;

        void Awake()
        {
            // The first instance survives scene changes; any later copy, such as one in a reloaded
            // scene, destroys itself.
            if (singleton == null)
            {
                singleton = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            } 
        }

        //读取游戏
        public void LoadGame(int saveIndex)
        {
            StartCoroutine(LoadSceneCoroutine(saveIndex));
        }

        //回到标题
        public void BackToTitle()
        {
            // Clears all DOTween tweens before leaving so none keep running against objects of the
            // unloaded scene.
            DOTween.Clear();
            StartCoroutine(BackToTitleCoroutine());
        }

        private SaveController GetSaveSystem()
        {
            try
            {
                // Returns null instead of throwing when no object carries the tag.
                return GameObject.FindGameObjectWithTag("SaveSystem").GetComponent<SaveController>();
            }
            catch
            {
                return null;
            }
        }

        //协程读取游戏
        private IEnumerator LoadSceneCoroutine(int saveIndex)
        {
            // Index 2 gives save2, which SaveController later turns into save2.sav.
            StaticFields.CurrentSaveName = "save" + saveIndex;
            var loadSceneAsync = SceneManager.LoadSceneAsync("MainScene");
            yield return loadSceneAsync;

            var saveController = GetSaveSystem();
            if (saveController != null)
            {
                saveController.Load();
            }
        }

        //协程回到标题
        private IEnumerator BackToTitleCoroutine()
        {
            GetSaveSystem().Save();
            yield return SceneManager.LoadSceneAsync("GameStartMenu");
        }
    }
}
