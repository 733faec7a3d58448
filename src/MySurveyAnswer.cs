/*
 * Row type for the answers table and the JSON answer dump. Its property names match the columns
 * used in MyServerDBManager's SQL, and the answer-ID constants pick a question's
 * Answer_01…Answer_10 slot.
 */
using System;
using Newtonsoft.Json;

public class MySurveyAnswer
{
    public const char ANSWER_SEPARATOR = ',';

    public const string ANSWER_ID_01 = "1";
    public const string ANSWER_ID_02 = "2";
    public const string ANSWER_ID_03 = "3";
    public const string ANSWER_ID_04 = "4";
    public const string ANSWER_ID_05 = "5";
    public const string ANSWER_ID_06 = "6";
    public const string ANSWER_ID_07 = "7";
    public const string ANSWER_ID_08 = "8";
    public const string ANSWER_ID_09 = "9";
    /// <summary>
    /// The row panels map "1" through "10" to Answer_01 through Answer_10; any other ID selects no
    /// slot.
    /// </summary>
    public const string ANSWER_ID_10 = "10";

    /// <summary>
    /// Built on insert as SurveyID + "_" + QuestionID + "_" + UserID.
    /// </summary>
    public string ObjectID { get; set; } //primary key
    public DateTime Updated { get; set; } //current date
    public DateTime Created { get; set; } //current date

    /// <summary>
    /// Set on insert from MySystemManager.GetDateTimeID(); every period-scoped query filters on it.
    /// </summary>
    public string DateTimeID { get; set; } //YYYYMMDDhh params

    public string SurveyID { get; set; } //access code
    public string QuestionID { get; set; } //access code
    public string UserID { get; set; } //access code

    public string Value { get; set; } //stato della survey

    public string Status { get; set; } //stato dell'oggetto
}
