/*
 * Drives the client build through its panels the way a participant would. Each test starts a fresh
 * App in client mode and disposes it at the end of its using block. Buttons are pressed by pairing
 * a scene path with a handler name, and Until waits on a condition while the app keeps running.
 * The demo flags let the survey, session and clinical-case flows run without a server being
 * started in the test.
 */
using Xunit;

/// <summary>The client app driven as a participant does it, by taps on the host.</summary>
public class ClientAppTests
{
	/// <summary>
	/// Answers the open question with its first option, confirms it, and dismisses the send-result
	/// panel. The clicks must come in this order: confirm needs a selection, and the Ok button
	/// belongs to the panel shown after sending.
	/// </summary>
	private static void AnswerFirstOption(App app)
	{
		app.Click("Managers/PanelQuestion/Answer_01", "OnClick_Answer");
		app.Click("Managers/PanelQuestion/buttonConfirm", "OnClick_Confirm");
		app.Click("Managers/PanelClient_SendAnswer/buttonOk", "OnClick_Ok");
	}

	[Fact]
	public void StartReachesTheMainPanelThroughTheSceneChain()
	{
		using (App app = new App("client", "--port", App.FreePort().ToString()))
		{
			// The client starts in SceneClient and reaches the splash panel before ToMenu moves it
			// on to the main panel.
			Assert.True(App.Shown("SceneClient"));
			app.Until(() => App.Menu.IsPanelActive(App.Menu.panelSplashScreen));
			app.ToMenu();

			// Client mode sets the client flag, clears the server flag and leaves the server
			// manager offline. The main panel therefore shows only the offline client icon and
			// hides the server info.
			Assert.True(MySystemManager.NETWORK_IS_CLIENT);
			Assert.False(MySystemManager.NETWORK_IS_SERVER);
			Assert.False(MyNetworkServerManager.instance.IsOnline());
			Assert.True(App.Shown("Managers/PanelMain/clientInfoContainer/clientIconOffline"));
			Assert.False(App.Shown("Managers/PanelMain/serverInfoContainer"));
		}
	}

	[Fact]
	public void DemoSurveyGoesToCompletion()
	{
		using (App app = new App("client", "--demo").ToMenu())
		{
			app.Click("Managers/PanelMain", "OnClick_Survey");
			// Before any answer, the summary counts 0 of the 4 demo survey questions and the
			// button reads INIZIA.
			Assert.Equal("Risposte inviate 0/4", App.Text("Managers/PanelClientSurvey/summary"));
			Assert.Equal("INIZIA", App.Text("Managers/PanelClientSurvey/buttonTitle"));
			app.Click("Managers/PanelClientSurvey", "OnClick_Continue");
			// Confirming with nothing selected raises an info alert instead of sending. The alert
			// must be dismissed before the loop can tap the question panel.
			app.Click("Managers/PanelQuestion/buttonConfirm", "OnClick_Confirm");
			Assert.Equal("Selezionare una risposta prima di confermare", App.Menu.panelAlertInfo.messageText);
			app.Click("Managers/PanelAlertInfo", "OnButton_OK");

			// Each confirmed answer advances to the next question, titled Domanda 1 to Domanda 4,
			// and the survey title stays visible throughout.
			for (int i = 1; i <= 4; i++)
			{
				Assert.Equal("Domanda " + i, App.Text("Managers/PanelQuestion/questionTitle"));
				Assert.True(App.Shown("Managers/PanelTitle/titleSurvey"));
				AnswerFirstOption(app);
			}

			// After four answers the counter reads 4/4 and the button switches to its completed
			// label.
			Assert.Equal("Risposte inviate 4/4", App.Text("Managers/PanelClientSurvey/summary"));
			Assert.Equal("SURVEY\nCOMPLETATA", App.Text("Managers/PanelClientSurvey/buttonTitle"));
		}
	}

	[Fact]
	public void DemoSessionAndClinicalCaseContinueOpenTheirQuestions()
	{
		using (App app = new App("client", "--demo", "--demo-monitoraggio").ToMenu())
		{
			app.Click("Managers/PanelMain", "OnClick_SessioneInterattiva");
			Assert.True(App.Shown("Managers/PanelTitle/titleSessInt"));
			// Continue opens the session's first question. After one answer the session panel is
			// back, and the next Continue moves past the answered question to Question_002.
			app.Click("Managers/PanelClientQuestionSessInt", "OnClick_Continue");
			Assert.Equal("SESSIONE_INTERATTIVA_01", App.Menu.panelQuestion.GetQuestion().SurveyID);
			Assert.Equal("Question_001", App.Menu.panelQuestion.GetQuestion().QuestionID);
			AnswerFirstOption(app);
			Assert.True(App.Menu.IsPanelActive(App.Menu.panelClientQuestionSessInt));
			app.Click("Managers/PanelClientQuestionSessInt", "OnClick_Continue");
			Assert.Equal("Question_002", App.Menu.panelQuestion.GetQuestion().QuestionID);
			// Closing the question returns to the session panel, whose Home button leads back to
			// the main panel for the clinical-case flow.
			app.Click("Managers/PanelQuestion/buttonClose", "OnClick_Close");

			app.Click("Managers/PanelClientQuestionSessInt", "OnClick_Home");
			app.Click("Managers/PanelMain", "OnClick_CasiClinici");
			Assert.True(App.Shown("Managers/PanelTitle/titleCC"));
			app.Click("Managers/PanelClientQuestionCC", "OnClick_Continue");
			// The first clinical case opens with its own title, titleCC1, shown.
			Assert.Equal("CASO_CLINICO_01", App.Menu.panelQuestion.GetQuestion().SurveyID);
			Assert.True(App.Shown("Managers/PanelTitle/titleCC1"));
		}
	}
}
