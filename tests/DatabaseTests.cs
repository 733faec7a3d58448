/*
 * Exercises the answer, permission and question tables of the server database through App.DB.
 * Answers are keyed by survey, question and user, and stamped with the current period id from
 * MySystemManager.GetDateTimeID. Reads and deletes look only at the current period. Rows from an
 * older period are written with raw SQL so they carry a different stamp.
 */
using System.Collections.Generic;
using Xunit;

public class DatabaseTests
{
	/// <summary>
	/// Inserts an ENABLED answer stamped with the fixed DateTimeID 2020010110. Its ObjectID follows
	/// the survey_question_user pattern, so it shares its ObjectID with a current-period answer
	/// from the same user.
	/// </summary>
	private static void InsertOldPeriodAnswer(string questionID, string userID)
	{
		App.DB.dbManager.Execute("INSERT INTO SURVEY_ANSWER (ObjectID, DateTimeID, SurveyID, QuestionID, UserID, Value, Status) VALUES (?, ?, ?, ?, ?, ?, ?)",
			"SURVEY_001_" + questionID + "_" + userID, "2020010110", "SURVEY_001", questionID, userID, "3", "ENABLED");
	}

	[Fact]
	public void AnswerIsInsertedOnceThenUpdatedPerUserAndPeriod()
	{
		using (new App("server"))
		{
			// The second answer from U1 overwrites the first in place while U2 adds a row. Q01
			// ends with 2 answers, and U1 has a single answer in the survey.
			MySurveyAnswer first = App.Answer("SURVEY_001", "Q01", "U1", "1");
			App.Answer("SURVEY_001", "Q01", "U1", "2");
			App.Answer("SURVEY_001", "Q01", "U2", "3");

			Assert.Equal("SURVEY_001_Q01_U1", first.ObjectID);
			// The stored row carries the current period id.
			Assert.Equal(MySystemManager.GetDateTimeID(), App.DB.GetAnswerByUser("SURVEY_001", "Q01", "U1").DateTimeID);
			Assert.Equal("2", App.DB.GetAnswerByUser("SURVEY_001", "Q01", "U1").Value);
			Assert.Equal(2, App.DB.GetAnswersToQuestion("SURVEY_001", "Q01").Count);
			Assert.Single(App.DB.GetAnswerSurveyByUser("SURVEY_001", "U1"));
		}
	}

	[Fact]
	public void ReadsAndDeletesSeeOnlyTheCurrentPeriod()
	{
		using (new App("server"))
		{
			InsertOldPeriodAnswer("Q01", "U1");
			// The same user again in this period: a new row, with the same ObjectID.
			App.Answer("SURVEY_001", "Q01", "U1", "1");
			App.Answer("SURVEY_001", "Q02", "U1", "2");
			App.Answer("CASO_CLINICO_01", "Question_001", "U1", "1");

			// Period-scoped reads return only the current row: one answer to Q01 and two to
			// SURVEY_001. GetAllAnswers sees all 4 rows, the old one included.
			Assert.Equal("1", App.DB.GetAnswerByUser("SURVEY_001", "Q01", "U1").Value);
			Assert.Single(App.DB.GetAnswersToQuestion("SURVEY_001", "Q01"));
			Assert.Equal(2, App.DB.GetAnswersToSurvey("SURVEY_001").Count);
			Assert.Equal(4, App.DB.GetAllAnswers().Count);

			// Deleting one question removes its current-period answers and leaves Q02 untouched.
			App.DB.DeleteAllAnswersSurveyQuestion("SURVEY_001", "Q01");
			Assert.Empty(App.DB.GetAnswersToQuestion("SURVEY_001", "Q01"));
			Assert.Single(App.DB.GetAnswersToQuestion("SURVEY_001", "Q02"));

			// Deleting the survey clears its current rows but keeps the 2020010110 row and the
			// other survey's answer, leaving 2.
			App.DB.DeleteAllAnswersSurvey("SURVEY_001");
			List<MySurveyAnswer> left = App.DB.GetAllAnswers();
			Assert.Equal(2, left.Count);
			Assert.Contains(left, a => a.DateTimeID == "2020010110");
			Assert.Contains(left, a => a.SurveyID == "CASO_CLINICO_01");
		}
	}

	[Fact]
	public void PermissionIsInsertedThenUpdated()
	{
		using (new App("server"))
		{
			// No permission exists before the first insert. The second call with the same survey
			// and question updates the row keyed SURVEY_001_Q01 rather than adding one.
			Assert.Null(App.DB.GetPermissionOnQuestion("SURVEY_001", "Q01"));
			MySurveyPermission p = App.DB.InsertUpdatePermission(new MySurveyPermission { SurveyID = "SURVEY_001", QuestionID = "Q01", PermissionType = "OPEN", Status = "ENABLED" });
			App.DB.InsertUpdatePermission(new MySurveyPermission { SurveyID = "SURVEY_001", QuestionID = "Q01", PermissionType = "CLOSED", Status = "ENABLED" });

			Assert.Equal("SURVEY_001_Q01", p.ObjectID);
			Assert.Equal("CLOSED", App.DB.GetPermissionOnQuestion("SURVEY_001", "Q01").PermissionType);
		}
	}

	[Fact]
	public void QuestionIsInsertedWhenNotLoadedAndUpdatedWhenLoaded()
	{
		using (new App("server"))
		{
			// The first InsertUpdateQuestion inserts because allQuestions does not hold the
			// question. Once allQuestions holds it, the second call updates the same row, so a
			// single row carries the new text and keeps Answer_01.
			MySurveyQuestion q = new MySurveyQuestion { SurveyID = "SURVEY_001", QuestionID = "Q99", QuestionType = "SINGLE_ANSWER", QuestionTxt = "Prima", Answer_01 = "SI" };
			App.DB.InsertUpdateQuestion(q);
			App.DB.allQuestions = new[] { q };
			q.QuestionTxt = "Dopo";
			App.DB.InsertUpdateQuestion(q);

			List<MySurveyQuestion> rows = App.DB.dbManager.Query<MySurveyQuestion>("SELECT * FROM SURVEY_QUESTION");
			Assert.Single(rows);
			Assert.Equal("SURVEY_001_Q99", rows[0].ObjectID);
			Assert.Equal("Dopo", rows[0].QuestionTxt);
			Assert.Equal("SI", rows[0].Answer_01);
		}
	}
}
