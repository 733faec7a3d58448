/*
 * Holds client-side survey state for other scripts to reach through the static instance set in
 * Awake: a SimpleSQL manager, the table names, the loaded questions and the question currently
 * open for voting.
 */
using System;
using SimpleSQL;
using UnityEngine;

public class MyClientDBManager : MonoBehaviour
{
    public static MyClientDBManager instance = null;

    public SimpleSQLManager dbManager;

    public string TABLE_SURVEY_QUESTION = "SURVEY_QUESTION";
    public string TABLE_SURVEY_ANSWER = "SURVEY_ANSWER";

    public MySurveyQuestion[] allQuestions;

    private UnityEngine.Object synchObjectAnswer = new UnityEngine.Object();

    private UnityEngine.Object synchObjectQuestion = new UnityEngine.Object();
    public MySurveyQuestion questionOpenToVotations;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    private void Start()
    {
    }
}
