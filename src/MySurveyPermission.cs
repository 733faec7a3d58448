using System;

/// <summary>
/// One row per question per DateTimeID. ObjectID is SurveyID_QuestionID.
/// </summary>
public class MySurveyPermission
{
    public string ObjectID { get; set; } //primary key
    public DateTime Updated { get; set; } //current date
    public DateTime Created { get; set; } //current date

    public string DateTimeID { get; set; } //YYYYMMDDhh params

    public string SurveyID { get; set; } //access code
    public string QuestionID { get; set; } //access code
    public string PermissionType { get; set; } //access code

    public string Status { get; set; } //stato della survey
}
