/*
 * Checks the server app's data layer. The question set read from its file must match the bundled
 * resource copy, and SaveData must write every stored answer as JSON into the app folder. A start
 * with --erase must empty the database and issue a new device id.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

public class DataTests
{
	[Fact]
	public void QuestionFileLoadsFromItsPathAndAsAResource()
	{
		using (new App("server"))
		{
			// Both loads are compared by SurveyID plus QuestionID in order, so a reordered or
			// missing question fails the test.
			MySurveyQuestion[] fromFile = App.DB.GetAllQuestion();
			MyDataManager.instance.InitClientDemoQuestionData();
			MySurveyQuestion[] fromResource = MyDataManager.instance.jsonQuestionData;

			Assert.Equal(fromFile.Select(q => q.SurveyID + q.QuestionID), fromResource.Select(q => q.SurveyID + q.QuestionID));
			// The survey holds 4 questions, at least one of them of multi-answer type, and the
			// first interactive session holds 6.
			Assert.Equal(4, App.DB.GetAllQuestionInSurvey(MyDataManager.ID_SURVEY).Count);
			Assert.Contains(App.DB.GetAllQuestionInSurvey(MyDataManager.ID_SURVEY), q => q.QuestionType == MySurveyQuestion.QUESTION_TYPE_MULTI);
			Assert.Equal(6, App.DB.GetAllQuestionInSurvey(MyDataManager.ID_SESSIONE_INTERATTIVA_01).Count);
			Assert.NotNull(App.DB.GetQuestionInSurvey(MyDataManager.ID_SESSIONE_INTERATTIVA_02, "Question_006"));
			Assert.NotNull(App.DB.GetQuestionInSurvey(MyDataManager.ID_CASO_CLINICO_01, "Question_003"));
			Assert.NotNull(App.DB.GetQuestionInSurvey(MyDataManager.ID_CASO_CLINICO_03, "Question_002"));
		}
	}

	[Fact]
	public void SaveDataWritesEveryStoredAnswer()
	{
		using (App app = new App("server"))
		{
			App.Answer("SURVEY_001", "Q01", "U1", "1");
			App.Answer("CASO_CLINICO_02", "Question_001", "U2", "2");
			MyDataManager.instance.SaveData();

			// SaveData writes MyData/allAnswers.json inside the app folder. User ids are sorted
			// before comparing because the order in the file is not checked.
			MySurveyAnswer[] saved = JsonConvert.DeserializeObject<MySurveyAnswer[]>(File.ReadAllText(Path.Combine(app.folder, "MyData", "allAnswers.json")));
			Assert.Equal(new[] { "U1", "U2" }, saved.Select(a => a.UserID).OrderBy(u => u));
		}
	}

	[Fact]
	public void ErasingStartLeavesAnEmptyDatabase()
	{
		using (App first = new App("server"))
		{
			App.Answer("SURVEY_001", "Q01", "U1", "1");
			string device = MySystemManager.GetUUID();

			// A second App on the same folder with --erase starts over the first one's data. The
			// empty answer list and the changed UUID can therefore only come from the erase.
			using (App again = new App(first.folder, new[] { "server", "--erase" }))
			{
				Assert.Empty(App.DB.GetAllAnswers());
				Assert.NotEqual(device, MySystemManager.GetUUID());
			}
		}
	}
}
