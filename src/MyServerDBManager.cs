/*
 * Server-side store for survey data. Questions live in memory in allQuestions, which MyDataManager
 * assigns. Answers and permissions live in SimpleSQL tables, and every query on them except
 * GetAllAnswers filters by the current MySystemManager.GetDateTimeID(), so reads, upserts and
 * deletes touch only the current period's rows. The insert-or-update methods look up an existing
 * record first and then insert or update, each behind its own lock object. The open-survey flag
 * and the open question are plain fields, changed by the Open/Close methods.
 */
using System;
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

public class MyServerDBManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts call this manager through it.
    /// </summary>
    public static MyServerDBManager instance = null;

    public SimpleSQLManager dbManager;

    public string TABLE_SURVEY_PERMISSION = "SURVEY_PERMISSION";
    public string TABLE_SURVEY_QUESTION = "SURVEY_QUESTION";
    public string TABLE_SURVEY_ANSWER = "SURVEY_ANSWER";

    /// <summary>
    /// Starts true and is toggled only by OpenVotationSurvey and CloseVotationSurvey.
    /// </summary>
    public bool surveyOpenForVotations = true;
    /// <summary>
    /// Null until MyDataManager.Start assigns it, and the lookup methods below loop over it, so
    /// they must not run earlier.
    /// </summary>
    public MySurveyQuestion[] allQuestions;

    /// <summary>
    /// One monitor per table, so answer, permission and question upserts do not block each other.
    /// </summary>
    private UnityEngine.Object synchObjectAnswer = new UnityEngine.Object();
    private UnityEngine.Object synchObjectPermission = new UnityEngine.Object();

    private UnityEngine.Object synchObjectQuestion = new UnityEngine.Object();
    public MySurveyQuestion questionOpenToVotations;

    private void Awake()
    {
        instance = this;
        // Null means no question is open for voting.
        questionOpenToVotations = null;
    }

    // Use this for initialization
    private void Start()
    {
    }

    public void OpenVotationSurvey()
    {
        surveyOpenForVotations = true;
    }

    public void CloseVotationSurvey()
    {
        surveyOpenForVotations = false;
    }

    /// <summary>
    /// Replaces any question opened earlier, so at most one question is open at a time.
    /// </summary>
    public void OpenVotationForQuestion(MySurveyQuestion question)
    {
        questionOpenToVotations = question;
    }

    public void CloseVotationQuestion()
    {
        questionOpenToVotations = null;
    }

    public MySurveyQuestion[] GetAllQuestion()
    {
        return allQuestions;
    }

    /// <summary>
    /// Linear scan in array order. Every question needs a non-null SurveyID, because Equals is
    /// called on it.
    /// </summary>
    public List<MySurveyQuestion> GetAllQuestionInSurvey(string surveyID)
    {
        var list = new List<MySurveyQuestion>();
        for (var i = 0; i < allQuestions.Length; i++)
        {
            var question = allQuestions[i];
            if (question.SurveyID.Equals(surveyID)) list.Add(question);
        }

        return list;
    }

    /// <summary>
    /// Returns the first question matching both IDs, or null if none does. This searches memory,
    /// not the question table.
    /// </summary>
    public MySurveyQuestion GetQuestionInSurvey(string surveyID, string questionID)
    {
        for (var i = 0; i < allQuestions.Length; i++)
        {
            var question = allQuestions[i];
            if (question.SurveyID.Equals(surveyID) && question.QuestionID.Equals(questionID)) return question;
        }

        return null;
    }

    /// <summary>
    /// No DateTimeID filter, so answers from every period are returned.
    /// </summary>
    public List<MySurveyAnswer> GetAllAnswers()
    {
        // The table name is concatenated in from a public field, while the filter values below are
        // passed as ? parameters.
        string q = " SELECT * FROM " + TABLE_SURVEY_ANSWER;
        return dbManager.Query<MySurveyAnswer>(q);
    }

    public MySurveyPermission GetPermissionOnQuestion(string surveyID, string questionID)
    {
        string q = " SELECT * FROM " + TABLE_SURVEY_PERMISSION + " WHERE SurveyID = ? " +
                   " AND QuestionID = ? " +
                   " AND DateTimeID = ? " +
                   "";
        var listResult =
            dbManager.Query<MySurveyPermission>(q, surveyID, questionID, MySystemManager.GetDateTimeID());
        // Zero matches and more than one match both return null, so duplicate rows read the same
        // as no row.
        if (listResult.Count != 1) return null;
        return listResult[0];
    }

    public List<MySurveyAnswer> GetAnswersToQuestion(string surveyID, string questionID)
    {
        string q = " SELECT * FROM " + TABLE_SURVEY_ANSWER + " WHERE SurveyID = ? " +
                   " AND QuestionID = ? " +
                   " AND DateTimeID = ? " +
                   "";
        return dbManager.Query<MySurveyAnswer>(q, surveyID, questionID, MySystemManager.GetDateTimeID());
    }

    public List<MySurveyAnswer> GetAnswersToSurvey(string surveyID)
    {
        string q = " SELECT * FROM " + TABLE_SURVEY_ANSWER + " WHERE SurveyID = ? " +
                   " AND DateTimeID = ? " +
                   "";
        return dbManager.Query<MySurveyAnswer>(q, surveyID, MySystemManager.GetDateTimeID());
    }

    /// <summary>
    /// Returns null unless exactly one row matches the survey, question, user and current
    /// DateTimeID.
    /// </summary>
    public MySurveyAnswer GetAnswerByUser(string surveyID, string questionID, string userID)
    {
        string q = " SELECT * FROM " + TABLE_SURVEY_ANSWER + " WHERE SurveyID = ? " +
                   " AND QuestionID = ? " +
                   " AND UserID = ? " +
                   " AND DateTimeID = ? " +
                   "";
        var listResult = dbManager.Query<MySurveyAnswer>(q, surveyID, questionID, userID,
            MySystemManager.GetDateTimeID());
        if (listResult.Count != 1) return null;
        return listResult[0];
    }

    public List<MySurveyAnswer> GetAnswerSurveyByUser(string surveyID, string userID)
    {
        string q = " SELECT * FROM " + TABLE_SURVEY_ANSWER + " WHERE SurveyID = ? " +
                   " AND UserID = ? " +
                   " AND DateTimeID = ? " +
                   "";
        var listResult = dbManager.Query<MySurveyAnswer>(q, surveyID, userID,
            MySystemManager.GetDateTimeID());

        return listResult;
    }

    /// <summary>
    /// Upserts one user's answer for the current period and returns the same object it was given,
    /// with fields filled in. For example, SurveyID "SURVEY_001", QuestionID "Q01" and UserID "U7"
    /// on insert give ObjectID "SURVEY_001_Q01_U7".
    /// </summary>
    public MySurveyAnswer InsertUpdateAnswer(MySurveyAnswer a)
    {
        var newAnswer = false;

        // The lock keeps the lookup and the write together, so concurrent calls through this
        // instance cannot both decide to insert.
        lock (synchObjectAnswer)
        {
            var foundElement = GetAnswerByUser(a.SurveyID, a.QuestionID, a.UserID);
            // If duplicates already exist, GetAnswerByUser returns null, and this path inserts yet
            // another row.
            if (foundElement == null) newAnswer = true;

            // One timestamp is used for both Created and Updated on insert and is written back to
            // the argument.
            DateTime currentTime = DateTime.Now;

            if (newAnswer) //new answer
            {
                string id = a.SurveyID + "_" + a.QuestionID + "_" + a.UserID;
                string q = " INSERT INTO " + TABLE_SURVEY_ANSWER +
                           " (ObjectID, Updated, Created, DateTimeID, SurveyID, QuestionID, UserID," +
                           " Value, Status) " +
                           " VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)";
                dbManager.Execute(q,
                    id,
                    currentTime,
                    currentTime,
                    MySystemManager.GetDateTimeID(),
                    a.SurveyID,
                    a.QuestionID,
                    a.UserID,
                    a.Value,
                    a.Status);

                a.ObjectID = id;
                a.Created = currentTime;
                a.Updated = currentTime;
            }
            else //existing answer
            {
                // The update matches on the key columns plus DateTimeID, not on ObjectID, and
                // leaves the argument's ObjectID and Created as the caller passed them.
                string q = " UPDATE " + TABLE_SURVEY_ANSWER +
                           " SET " +
                           "  Updated = ? , " +
                           "  Value = ? , " +
                           "  Status = ? " +
                           " WHERE SurveyID = ? " +
                           " AND QuestionID = ? " +
                           " AND UserID = ? " +
                           " AND DateTimeID = ? " +
                           "";
                dbManager.Execute(q,
                    currentTime,
                    a.Value, a.Status,
                    a.SurveyID,
                    a.QuestionID,
                    a.UserID,
                    MySystemManager.GetDateTimeID()
                );

                a.Updated = currentTime;
            }
        }

        return a;
    }

    /// <summary>
    /// Upserts the single permission row for a survey question in the current period; the ObjectID
    /// is SurveyID + "_" + QuestionID, for example "SURVEY_001_Q01".
    /// </summary>
    public MySurveyPermission InsertUpdatePermission(MySurveyPermission a)
    {
        bool newPermission = false;

        lock (synchObjectPermission)
        {
            // This returns null for both zero and duplicate rows, and either case leads to an
            // insert.
            var foundElement = GetPermissionOnQuestion(a.SurveyID, a.QuestionID);
            if (foundElement == null) newPermission = true;

            DateTime currentTime = DateTime.Now;

            if (newPermission) //new permission
            {
                string id = a.SurveyID + "_" + a.QuestionID;
                string q = " INSERT INTO " + TABLE_SURVEY_PERMISSION +
                           " (ObjectID, Updated, Created, DateTimeID, SurveyID, QuestionID, PermissionType, Status) " +
                           " VALUES (?, ?, ?, ?, ?, " +
                           " ?, ?, ?)";
                // The eight values follow the order of the column list above.
                dbManager.Execute(q,
                    id,
                    currentTime,
                    currentTime,
                    MySystemManager.GetDateTimeID(),
                    a.SurveyID,
                    a.QuestionID,
                    a.PermissionType,
                    a.Status);


                a.ObjectID = id;
                a.Created = currentTime;
                a.Updated = currentTime;
            }
            else //old permission already
            {
                // Only PermissionType, Status and Updated change; rows are matched by survey,
                // question and current DateTimeID.
                string q = " UPDATE " + TABLE_SURVEY_PERMISSION +
                           " SET " +
                           "  Updated = ? , " +
                           "  PermissionType = ? , " +
                           "  Status = ? " +
                           " WHERE SurveyID = ? " +
                           " AND QuestionID = ? " +
                           " AND DateTimeID = ? " +
                           "";
                dbManager.Execute(q,
                    currentTime,
                    a.PermissionType,
                    a.Status,
                    a.SurveyID,
                    a.QuestionID,
                    MySystemManager.GetDateTimeID()
                );

                a.Updated = currentTime;
            }
        }

        return a;
    }

    /// <summary>
    /// Unlike the other upserts, this one checks existence against the in-memory allQuestions, not
    /// the table. The lock covers only that check, while the SQL write runs after it. Question rows
    /// carry no DateTimeID and no QuestionTitle, and allQuestions itself is not changed here.
    /// </summary>
    public MySurveyQuestion InsertUpdateQuestion(MySurveyQuestion a)
    {
        var newQuestion = false;

        lock (synchObjectQuestion)
        {
            var foundElement = GetQuestionInSurvey(a.SurveyID, a.QuestionID);
            if (foundElement == null) newQuestion = true;
        }

        DateTime currentTime = DateTime.Now;

        if (newQuestion) //new question
        {
            string id = a.SurveyID + "_" + a.QuestionID;
            string q = " INSERT INTO " + TABLE_SURVEY_QUESTION +
                       " (ObjectID, Updated, Created, SurveyID, QuestionID, QuestionType, QuestionTxt" +
                       ", Answer_01" +
                       ", Answer_02" +
                       ", Answer_03" +
                       ", Answer_04" +
                       ", Answer_05" +
                       ", Answer_06" +
                       ", Answer_07" +
                       ", Answer_08" +
                       ", Answer_09" +
                       ", Answer_10" +
                       ", Status) " +
                       " VALUES (?, ?, ?, ?, ?, " +
                       "?, ?, ?, ?, ?, " +
                       "?, ?, ?, ?, ?, " +
                       "?, ?, ?)";
            // The eighteen values follow the column order: id, the two timestamps, the keys, type,
            // text, the ten answers and Status.
            dbManager.Execute(q,
                id,
                currentTime,
                currentTime,
                a.SurveyID,
                a.QuestionID,
                a.QuestionType,
                a.QuestionTxt,
                a.Answer_01,
                a.Answer_02,
                a.Answer_03,
                a.Answer_04,
                a.Answer_05,
                a.Answer_06,
                a.Answer_07,
                a.Answer_08,
                a.Answer_09,
                a.Answer_10,
                a.Status);


            a.ObjectID = id;
            a.Created = currentTime;
            a.Updated = currentTime;
        }
        else //old question already
        {
            string q = " UPDATE " + TABLE_SURVEY_QUESTION +
                       " SET " +
                       "  Updated = ? , " +
                       "  QuestionType = ? , " +
                       "  QuestionTxt = ? , " +
                       "  Answer_01 = ? , " +
                       "  Answer_02 = ? , " +
                       "  Answer_03 = ? , " +
                       "  Answer_04 = ? , " +
                       "  Answer_05 = ? , " +
                       "  Answer_06 = ? , " +
                       "  Answer_07 = ? , " +
                       "  Answer_08 = ? , " +
                       "  Answer_09 = ? , " +
                       "  Answer_10 = ? , " +
                       "  Status = ? " +
                       " WHERE SurveyID = ? " +
                       " AND QuestionID = ? " +
                       "";
            // The SET values come first and the two WHERE keys last, matching the placeholder
            // order. The returned object's Updated is not refreshed on this path.
            dbManager.Execute(q,
                currentTime,
                a.QuestionType,
                a.QuestionTxt,
                a.Answer_01,
                a.Answer_02,
                a.Answer_03,
                a.Answer_04,
                a.Answer_05,
                a.Answer_06,
                a.Answer_07,
                a.Answer_08,
                a.Answer_09,
                a.Answer_10,
                a.Status,
                a.SurveyID,
                a.QuestionID
            );
        }

        return a;
    }

    /// <summary>
    /// Deletes only the current period's answers for the survey; rows from other DateTimeID values
    /// stay.
    /// </summary>
    public void DeleteAllAnswersSurvey(string surveyID)
    {
        string q = " DELETE FROM " + TABLE_SURVEY_ANSWER +
                   " WHERE SurveyID = ? " +
                   " AND DateTimeID = ? " +
                   "";
        dbManager.Execute(q, surveyID, MySystemManager.GetDateTimeID());
    }

    /// <summary>
    /// Same as DeleteAllAnswersSurvey, narrowed to one question.
    /// </summary>
    public void DeleteAllAnswersSurveyQuestion(string surveyID, string questionID)
    {
        string q = " DELETE FROM " + TABLE_SURVEY_ANSWER +
                   " WHERE SurveyID = ? " +
                   " AND QuestionID = ? " +
                   " AND DateTimeID = ? " +
                   "";
        dbManager.Execute(q, surveyID, questionID, MySystemManager.GetDateTimeID());
    }
}
