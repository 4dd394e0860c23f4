/*
 * Saves and loads serializable objects as JSON files under Unity's persistent data folder, with
 * one file for each SaveFileType. The constructor copies the injected Settings, so
 * SetCollectionFile can rename the collection file without changing the injected instance. Save
 * and Load build the path from the same format template, so data saved under one SaveFileType is
 * read back from that same file.
 */
using System;
using System.IO;
using UnityEngine;
using Zenject;

public class SaveUtillity
{
    [Serializable]
    public class Settings
    {
        public string CollectionSaveFile;
        public string SoundSettingsSaveFile;
        public string teamSaveFile;

        public Settings(Settings settings)
        {
            CollectionSaveFile = settings.CollectionSaveFile;
            SoundSettingsSaveFile = settings.SoundSettingsSaveFile;
            teamSaveFile = settings.teamSaveFile;
        }

        public string ReturnFileNameFromType(SaveFileType saveFileType)
        {
            // Any type other than Collection and SoundSettings falls through to teamSaveFile.
            return saveFileType == SaveFileType.Collection ? CollectionSaveFile : saveFileType == SaveFileType.SoundSettings ? SoundSettingsSaveFile : teamSaveFile;
        }
    }

    private Settings settings;
    private string basePath;
    private string collectionName;

    [Inject]
    public SaveUtillity(Settings settings)
    {
        this.settings = new Settings(settings);
        // The "{0}" is filled in by string.Format in Save and Load; for example, a file name
        // "sound" gives persistentDataPath/sound.json.
        basePath = Path.Combine(Application.persistentDataPath, "{0}.json");
    }

    public void SetCollectionFile(string fileName)
    {
        settings.CollectionSaveFile = fileName;
    }

    public void Save<T>(T saveData, SaveFileType fileType)
    {
        string path = string.Format(basePath, settings.ReturnFileNameFromType(fileType));

        string jsonData = JsonUtility.ToJson(saveData);

        var fileStream = File.CreateText(path);
        fileStream.Close();

        File.WriteAllText(path, jsonData);
    }

    public T Load<T>(SaveFileType fileType)
    {
        string path = string.Format(basePath, settings.ReturnFileNameFromType(fileType));

        if (!File.Exists(path))
        {
            Debug.LogWarning(path + " not exists");
            // A missing file yields default(T), which is null for class types, so callers must
            // check for null before use.
            return default(T);
        }

        string content = File.ReadAllText(path);

        return JsonUtility.FromJson<T>(content);
    }
}
