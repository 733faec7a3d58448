/*
 * Loads the survey questions from a JSON file when the scene starts and hands the same array to
 * the server database manager. Every 30 seconds it writes all stored answers as a JSON array into
 * a file under a relative "MyData" folder. Start depends on MyServerDBManager.instance already
 * being set. The save helpers create their folder first, and saveFile ignores write errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class MyDataManager : MonoBehaviour
{
    /// <summary>
    /// Survey IDs compared against SurveyID values; for example, the erase-data dialog picks its
    /// prompt by matching one of these.
    /// </summary>
    public const string ID_SURVEY = "SURVEY_001";
    public const string ID_SESSIONE_INTERATTIVA_01 = "SESSIONE_INTERATTIVA_01";
    public const string ID_SESSIONE_INTERATTIVA_02 = "SESSIONE_INTERATTIVA_02";
    public const string ID_CASO_CLINICO_01 = "CASO_CLINICO_01";
    public const string ID_CASO_CLINICO_02 = "CASO_CLINICO_02";
    public const string ID_CASO_CLINICO_03 = "CASO_CLINICO_03";

    public static MyDataManager instance = null;

    public string jsonQuestionDataPath;

    [HideInInspector] public MySurveyQuestion[] jsonQuestionData;
    [HideInInspector] public string jsonQuestionDataString;

    /// <summary>
    /// Starts at 0, so the first automatic save happens once Time.time passes secondRefreshTimer.
    /// </summary>
    private float lastCheck;
    /// <summary>
    /// Seconds between automatic saves, compared against Time.time.
    /// </summary>
    private int secondRefreshTimer = 30;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        //periodically save answers data
        if (Time.time - lastCheck > secondRefreshTimer)
        {
            SaveData();

            lastCheck = Time.time;
        }
    }

    private void Start()
    {
        InitServerQuestionData();

        // Assigns the array reference, so the server manager's question lookups search exactly
        // what was deserialized here.
        MyServerDBManager.instance.allQuestions = jsonQuestionData;
    }

    /// <summary>
    /// Reads the whole file at jsonQuestionDataPath, which must hold a JSON array of question
    /// objects, and keeps both the raw text and the parsed array.
    /// </summary>
    public void InitServerQuestionData()
    {
        //leggo i dati delle domande da un file
        jsonQuestionDataString = File.ReadAllText(jsonQuestionDataPath);

        jsonQuestionData = JsonConvert.DeserializeObject<MySurveyQuestion[]>(jsonQuestionDataString);
    }

    /// <summary>
    /// Expects a TextAsset named JsonQuestion under a Resources folder, with the same array layout
    /// as the file read by InitServerQuestionData.
    /// </summary>
    public void InitClientDemoQuestionData()
    {
        //leggo i dati delle domande da una risorsa
        var jsonF = Resources.Load("JsonQuestion", typeof(TextAsset)) as TextAsset;

        string jsonString = jsonF.text;

        jsonQuestionDataString = jsonString;

        jsonQuestionData = JsonConvert.DeserializeObject<MySurveyQuestion[]>(jsonString);
    }

    /// <summary>
    /// Includes answers from every DateTimeID period, because GetAllAnswers does not filter, and
    /// overwrites allAnswers.json on each call.
    /// </summary>
    public void SaveData()
    {
        List<MySurveyAnswer> allAnswers = MyServerDBManager.instance.GetAllAnswers();
        MySurveyAnswer[] data = new MySurveyAnswer[allAnswers.Count];
        for (int i = 0; i < allAnswers.Count; i++)
        {
            data[i] = allAnswers[i];
        }

        string json = JsonConvert.SerializeObject(data);


        saveFile(json, "allAnswers.json");
    }

    /// <summary>
    /// Relative path, so it resolves against the process working directory.
    /// </summary>
    private string getMainFolderPath()
    {
        return "MyData";
    }

    public string saveImage(byte[] image, string fileName)
    {
        // For example, fileName "photo" gives "MyData/Images/photo.png".
        string path = getMainFolderPath() + "/Images/" + fileName + ".png";

        if (!Directory.Exists(getMainFolderPath() + "/Images")) Directory.CreateDirectory(getMainFolderPath() + "/Images");

        File.WriteAllBytes(path, image);
        Debug.Log("Image Save On Device at Path: " + path);
        return path;
    }

    public string saveFile(string dataToSave, string fileName)
    {
        Debug.Log("Data String Saved On PlayerPrefs");

        string path = getMainFolderPath() + "/" + fileName;

        if (!Directory.Exists(getMainFolderPath())) Directory.CreateDirectory(getMainFolderPath());

        // Any write exception is swallowed; the path is still logged and returned even if nothing
        // was written.
        try
        {
            var streamWriter = File.CreateText(path);
            streamWriter.Write(dataToSave);
            streamWriter.Close();
        }
        catch
        {
            //ignore
        }

        Debug.Log("Data String Saved On File at path : " + path);
        return path;
    }
}
