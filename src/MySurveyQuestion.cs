using System;
using Newtonsoft.Json;

/*
 {
      "SurveyID": "SURVEY_001",
      "QuestionID": "Q01",
      "QuestionTitle": "Titolo 1",
      "QuestionTxt": "Parkinsonismo e tremore a riposo",
      "QuestionType": "SINGLE_ANSWER",
      "Answer_01": "SI",
      "Answer_02": "NO",
      "Answer_03": "Incerta",
      "Answer_04": "",
      "Answer_05": "",
      "Answer_06": "",
      "Answer_07": "",
      "Answer_08": "",
      "Answer_09": "",
      "Answer_10": ""
    },
 */
public class MySurveyQuestion
{
    /// <summary>
    /// Question type values as they appear in the JSON.
    /// </summary>
    public const string QUESTION_TYPE_SINGLE = "SINGLE_ANSWER";
    public const string QUESTION_TYPE_MULTI = "MULTI_ANSWER";

    public string ObjectID { get; set; } //primary key
    public DateTime Updated { get; set; } //current date
    public DateTime Created { get; set; } //current date

    public string SurveyID { get; set; } //access code
    public string QuestionID { get; set; }
    public string QuestionType { get; set; } //SINGLE_ANSWER or MULTI_ANSWER

    /// <summary>
    /// Labels the host's question buttons and the erase prompt. It is not written to the database.
    /// </summary>
    public string QuestionTitle { get; set; } //title descripton
    public string QuestionTxt { get; set; } //question text

    /// <summary>
    /// Up to ten options. Null, empty or whitespace-only values make the matching answer row hide
    /// itself.
    /// </summary>
    public string Answer_01 { get; set; }
    public string Answer_02 { get; set; }
    public string Answer_03 { get; set; }
    public string Answer_04 { get; set; }
    public string Answer_05 { get; set; }
    public string Answer_06 { get; set; }
    public string Answer_07 { get; set; }
    public string Answer_08 { get; set; }
    public string Answer_09 { get; set; }
    public string Answer_10 { get; set; }

    public string Status { get; set; } //stato dell'oggetto
}
