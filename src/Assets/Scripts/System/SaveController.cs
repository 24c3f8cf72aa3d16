/*
 * Writes and reads the game state as JSON through SaveSystem, under the name held in
 * StaticFields.CurrentSaveName plus the .sav suffix. Save and Load refresh that name first.
 * SavingData then gathers player and fire data from their singletons, and LoadingData hands the
 * data back to them.
 */
using System.Collections.Generic;
using UnityEngine;
using Datafile;
using Configfile;
using System;
using System.IO;

namespace SystemControllerfile
{
    public class SaveController : MonoBehaviour
    {
        [Tooltip("当前存档")][SerializeField] private string currentsave;
        /// <summary>
        /// Despite the name, this is the extension appended to every save name, e.g. save2 becomes
        /// save2.sav.
        /// </summary>
        public const string FILE_NAME = ".sav";

        public void Save()
        {
            ReGetSaveName();
            SaveByJson(currentsave);
        }

        public void Load()
        {
            ReGetSaveName();
            LoadFromJSON(currentsave);
        }

        /// <summary>
        /// Takes the bare save name; the .sav suffix is appended further down.
        /// </summary>
        public void Delete(string name)
        {
            DeleteSaveFile(name);
        }

        private void SaveByJson(string name)
        {
            SaveSystem.SaveByJson(name+FILE_NAME, SavingData());
        }

        private void LoadFromJSON(string name)
        {
            try
            {
                SaveData SD = SaveSystem.LoadFromJSON<SaveData>(name + FILE_NAME);
                if (SD != null)
                {
                    LoadingData(SD);
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                // A missing save file is created from the current state, then loaded again if it
                // now exists under persistentDataPath.
                SaveByJson(name);
                if (File.Exists(Path.Combine(Application.persistentDataPath, name + FILE_NAME)))
                    LoadFromJSON(name);
            }
        }

        private void DeleteSaveFile(string name)
        {
            SaveSystem.DeleteSaveFile(name + FILE_NAME);
        }

        private void ReGetSaveName()
        {
            currentsave = StaticFields.CurrentSaveName;
        }
        //---------存档内容---------逻辑块

        [Serializable]
        class SaveData
        {
            public _PlayerData _playerData;
            public List<_FireData> _fireDatas;
        }

        //储存游戏内容
        private SaveData SavingData()
        {
            SaveData saveData = new SaveData();

            // A missing singleton leaves its field null in the written save.
            if (PlayerData.singleton != null)
            {
                saveData._playerData = PlayerData.singleton.Save_PlayerData();
            }
            if (FireManager.singleton != null)
            {
                saveData._fireDatas = FireManager.singleton.Save_AllFiresData();
            }

            return saveData;
        }

        //读取存档内容
        private void LoadingData(SaveData data)
        {
            // Each part is applied only when its receiver exists in the current scene.
            if(PlayerData.singleton!=null)
                PlayerData.singleton.Load_PlayerData(data._playerData);

            if(FireManager.singleton!=null)
                FireManager.singleton.Load_AllFiresData(data._fireDatas);
        }
    }
}
