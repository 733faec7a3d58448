/*
 * Checks two panel behaviours. Alerts raised back to back are queued and shown one at a time, and
 * answer buttons 1 and 10 stay distinct in both single and multiple choice.
 */
using Newtonsoft.Json;
using Xunit;

public class SlipTests
{
	[Fact]
	public void QueuedAlertsShowOneAtATime()
	{
		using (App app = new App("server"))
		{
			// The second alert waits behind the first. After OK and one frame it shows the generic
			// OPERATION_ERROR text for error code 0.
			PanelAlertInternalManager.ShowAlertMessage("Errore di connessione", "Primo");
			PanelAlertInternalManager.ShowAlertMessageError(0);
			app.Frames(2);
			Assert.Equal("Primo", App.Text("Managers/PanelAlertInfo/message"));

			app.Click("Managers/PanelAlertInfo", "OnButton_OK");
			app.Frames(1);
			Assert.Equal(MyStringValues.OPERATION_ERROR, App.Text("Managers/PanelAlertInfo/message"));
		}
	}

	[Fact]
	public void AnswerIdsOneAndTenAreToldApart()
	{
		using (App app = new App("client", "--demo").ToMenu())
		{
			PanelQuestion panel = App.Menu.panelQuestion;
			MySurveyQuestion single = App.DB.GetQuestionInSurvey("SURVEY_001", "Q02");
			PanelQuestion.OpenQuestion(App.Menu.panelMain, single, PanelQuestion.TYPE_SINGLE_QUESTION, null);
			app.Frames(1);
			// Selecting Answer_10 must not mark Answer_01, and choosing 01 afterwards makes 1 the
			// single selection.
			app.Click("Managers/PanelQuestion/Answer_10", "OnClick_Answer");
			app.Frames(1);
			Assert.False(App.Shown("Managers/PanelQuestion/Answer_01/btnSelected"));
			app.Click("Managers/PanelQuestion/Answer_01", "OnClick_Answer");
			Assert.Equal("1", panel.GetAnswerSelected());

			// A JSON round trip gives an independent copy, switched to multiple choice. Tapping
			// 01, 10 and then 01 again toggles 01 off and leaves 10 selected.
			MySurveyQuestion multi = JsonConvert.DeserializeObject<MySurveyQuestion>(JsonConvert.SerializeObject(single));
			multi.QuestionType = MySurveyQuestion.QUESTION_TYPE_MULTI;
			panel.SetQuestion(App.Menu.panelMain, multi, PanelQuestion.TYPE_SINGLE_QUESTION);
			app.Click("Managers/PanelQuestion/Answer_01", "OnClick_Answer");
			app.Click("Managers/PanelQuestion/Answer_10", "OnClick_Answer");
			app.Click("Managers/PanelQuestion/Answer_01", "OnClick_Answer");
			Assert.Equal("10", panel.GetAnswerSelected());
		}
	}
}
