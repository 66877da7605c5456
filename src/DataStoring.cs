using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Device files live under persistentDataPath + "/config_files/" and are named file + ".txt".
/// </summary>
public class DataStoring {
    string resourcesPath = "/Resources/data/";
    string localDataPath = "/config_files/";
    string dataExtension = ".txt";

    public DataStoring() {
    }

    /**
     * Checks if the main directory on the device exists.
     **/
    public bool MainDirectoryExists() {
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath + localDataPath); 
        return dir.Exists;
    }

    /**
     * Creates the main directory if it doesn't exist
     **/
    public void CreateBaseDirectory() {
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath + localDataPath); 
        if (!dir.Exists) {
            dir.Create();
        }
    }

    /**
     * If the base directory exists, let's delete it
     **/
    public void DeleteBaseDirectory() {
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath + localDataPath);
        if (dir.Exists) {
            dir.Delete(recursive: true);  
        }        
    }

    /**
     * Creates a base file
     **/
    public void CreateBaseFile(string fileName) {
        // Writes {"version":0}. The base directory must already exist, or the write fails and 0 is
        // returned.
        SaveData(new Dictionary<string, object>() { { "version", 0 } }, fileName);
    }

    /**
     * Loads the contents for a particular file
     **/
    public IDictionary LoadFromResources(string file) {
        string destination = "data/" + file;

        try
        {
            // Resources.Load takes a path under a Resources folder without extension. A missing
            // asset becomes null and lands in the NullReferenceException handler. Any failure
            // returns null.
            TextAsset bindata = Resources.Load(destination) as TextAsset;
            return parseJson(bindata.text);            
        } catch(NullReferenceException) {
            Debug.LogError("Data Storing. Couldn't find file " + destination);
        } catch(Exception e) {
            Debug.LogWarning("Data Storing.LoadFromResourcers(\"" + file + "\"). Error: " + e.GetType().ToString() + "");
        }

        return null;
    }

    /**
     * Loads the contents for a particular file
     **/
    public IDictionary LoadData(string file, string resourcesPath = null) {
        try {
            // Any failure, including a missing file or text whose top level is not a JSON object,
            // is logged and returns null.
            string destination = Application.persistentDataPath + localDataPath + file + dataExtension;
            string serializedData = File.ReadAllText(destination);

            return parseJson(serializedData);
        } catch (Exception e) {
            Debug.LogWarning("Data Storing.LoadData(). Error: " + e.GetType().ToString() + " for file " + file);
            return null;
        }        
    }

    /**
     * Saves the specified information to a path by filename
     **/
    public int SaveData(object data, string file) {
        // Returns 1 on success, and 0 for null data or a failed write.
        if (data == null) return 0;

        string destination = Application.persistentDataPath + localDataPath + file + dataExtension;

        return writeDataToFile(stringify(data), destination);
    }

    /**
     * Saves the specified information to a path by filename
     **/
    public int SaveDataToResources(object data, string fileName) {
        if (data == null) return 0;

        string destination = Application.dataPath + resourcesPath + fileName + dataExtension;
        return writeDataToFile(stringify(data), destination);
    }

    /**
     * Saves the string to a file
     **/
    private int writeDataToFile(string data, string filePath) {
        try {
            // File.CreateText overwrites an existing file.
            StreamWriter writer = File.CreateText(filePath);
            writer.WriteLine(data);
            writer.Close();

            return 1;
        } catch (Exception e) {
            Debug.LogWarning("Data Storing.writeDataToFile(). Error: " + e.GetType().ToString());
            return 0;
        }
    }

    /**
     * Stringifies the data. It's the delegate for ParseAndStringify
     **/
    private string stringify(object data) {
        return Json.Serialize(data);
    }

	/**
     * Parses the given json string
     **/
    private IDictionary parseJson(string data) {
		// Throws InvalidCastException when the JSON top level is not an object. Both load methods
		// catch it.
		return (IDictionary) Json.Deserialize (data);
    }
}
