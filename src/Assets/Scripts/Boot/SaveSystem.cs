/*
 * Static helpers that save and load settings as an XML file through DataContractSerializer, stored
 * at persistentDataPath + "/settings.mau". SaveSettings and LoadSettings build that path
 * independently, and SceneChanger builds the same string, so all of them must stay in step.
 * PathExists is the check callers make before loading, and DeletePath relies on it too.
 */
using System.IO;
using System.Runtime.Serialization;
using TMPro;
using UnityEngine;

public static class SaveSystem
{
    #region Methods

    /// <summary>
    /// Deletes only when the file exists. A missing path logs an error and does nothing else.
    /// </summary>
    public static void DeletePath(string path)
    {
        if (PathExists(path))
        {
            File.Delete(path);
            Debug.Log("Borrada la ruta " + path);
        }
        else
        {
            Debug.LogError("La ruta" + path + "no existe");
        }
    }

    public static void SaveSettings()
    {
        //Creamos un formateador, un archivo y un mecanismo de serializacion
        DataContractSerializer formatter = new DataContractSerializer(typeof(SettingsData));
        string path = Application.persistentDataPath + "/settings.mau";
        // FileMode.Create overwrites an existing settings file instead of appending to it.
        FileStream stream = new FileStream(path, FileMode.Create);

        //Guardamos los datos y cerramos el stream
        SettingsData data = new SettingsData();
        // Serializes a freshly constructed SettingsData, so whatever that object holds at
        // construction is what is written.
        formatter.WriteObject(stream, data);
        stream.Close();
    }

    public static SettingsData LoadSettings()
    {
        string path = Application.persistentDataPath + "/settings.mau";
        if (File.Exists(path))
        {
            //Creamos un formateador
            DataContractSerializer formatter = new DataContractSerializer(typeof(SettingsData));
            FileStream stream = new FileStream(path, FileMode.Open);

            //Almacenamos los datos y cerramos el stream
            SettingsData data = null;
            try
            {
                // The "as" cast yields null when the file holds a different type, and a
                // SerializationException also leaves data null. Callers therefore get null both
                // for a missing file and for an unreadable one.
                data = formatter.ReadObject(stream) as SettingsData;
            }
            catch (SerializationException)
            {
                Debug.LogError("Save file could not be read in " + path);
            }
            stream.Close();

            return data;
        }
        else
        {
            Debug.LogError("Save file not found in " + path);
            return null;
        }
    }

    public static bool PathExists(string path)
    {
        return File.Exists(path);
    }
    #endregion
}
