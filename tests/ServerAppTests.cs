/*
 * Tests use the survey and result panel paths below and read result rows through ResultCount.
 * Answers are stored directly with App.Answer before any panel opens, so the counts and
 * percentages come from known data.
 */
using Xunit;

/// <summary>The server app driven as a presenter does it, by taps on the host.</summary>
public class ServerAppTests
{
	/// <summary>
	/// Scene paths of the survey panel and the question result panel, used as prefixes for child
	/// names throughout.
	/// </summary>
	private const string Survey = "Managers/PanelServerSurvey";
	private const string Result = "Managers/PanelQuestionResult";

	/// <summary>
	/// Scans result rows Answer_01 to Answer_10 for the one whose option text matches and returns
	/// its vote count, or null if no row shows that text. Rows are sorted by votes, so an option's
	/// row index can change.
	/// </summary>
	private static string ResultCount(string optionText)
	{
		for (int i = 1; i <= 10; i++)
		{
			string row = Result + "/Answer_" + i.ToString("00");
			if (App.Text(row + "/text") == optionText) return App.Text(row + "/resultNum");
		}
		return null;
	}

	[Fact]
	public void StartReachesTheMainPanelThroughTheSceneChain()
	{
		using (App app = new App("server", "--port", App.FreePort().ToString()))
		{
			// The server goes from SceneInit to SceneInitServer once it is online, then to the
			// splash panel. After ToMenu the splash scene is gone and the main panel shows the IP
			// line and zero clients.
			Assert.True(App.Shown("SceneInit"));
			app.Until(() => MyNetworkServerManager.instance.IsOnline());
			Assert.True(App.Shown("SceneInitServer"));
			app.Until(() => App.Menu.IsPanelActive(App.Menu.panelSplashScreen));
			app.ToMenu();

			Assert.False(App.Shown("SceneSplashScreen"));
			Assert.StartsWith("Ip Adress: ", App.Text("Managers/PanelMain/serverInfoContainer/serverInfo"));
			Assert.EndsWith("Clients Connected: 0", App.Text("Managers/PanelMain/serverInfoContainer/serverInfo"));
			Assert.True(App.Shown("Managers/PanelMain/serverInfoContainer/serverIconOnline"));
			Assert.False(App.Shown("Managers/PanelMain/clientInfoContainer"));
		}
	}

	[Fact]
	public void SurveyPanelOpensAndClosesVotingCountsShowsSortedResultsAndErases()
	{
		using (App app = new App("server", "--port", App.FreePort().ToString()).ToMenu())
		{
			// Seven answers by three users. Only A answers all four survey questions, which gives
			// a count of 1. Q01 gets 3 votes, two for option 2 and one for option 1; Q02 gets 2.
			App.Answer("SURVEY_001", "Q01", "A", "2");
			App.Answer("SURVEY_001", "Q02", "A", "10");
			App.Answer("SURVEY_001", "Q03", "A", "1,3");
			App.Answer("SURVEY_001", "Q04", "A", "1");
			App.Answer("SURVEY_001", "Q01", "B", "2");
			App.Answer("SURVEY_001", "Q02", "B", "1");
			App.Answer("SURVEY_001", "Q01", "C", "1");

			app.Click("Managers/PanelMain", "OnClick_Survey");
			Assert.True(App.Shown("Managers/PanelTitle/titleSurvey"));
			Assert.Equal("Hanno risposto a tutte le domande in : 1", App.Text(Survey + "/questionResults"));
			// Closing and then reopening voting flips surveyOpenForVotations and the prefix of the
			// status line.
			app.Click(Survey + "/closeVotationButton", "OnClickCloseVotations");
			Assert.False(App.DB.surveyOpenForVotations);
			Assert.StartsWith("VOTAZIONI : CHIUSE", App.Text(Survey + "/questionText"));
			app.Click(Survey + "/openVotationButton", "OnClickOpenVotations");
			Assert.True(App.DB.surveyOpenForVotations);
			Assert.StartsWith("VOTAZIONI : APERTE", App.Text(Survey + "/questionText"));

			// Selecting Question_1 shows its 3 votes and marks its button as selected.
			app.Click(Survey + "/Question_1", "OnClick_Button");
			Assert.Equal("Voti ricevuti: 3", App.Text(Survey + "/questionResults"));
			Assert.True(App.Shown(Survey + "/Question_1/selected"));

			// From the summary the results start at the first question, rows sorted by votes.
			app.Click(Survey, "OnClick_Summary");
			app.Click(Survey, "OnClickOpenShowResults");
			// NO leads with 2 of 3 votes, shown as 66%, so the percentage is truncated rather than
			// rounded. SI follows with 1 vote, and unused rows such as Answer_04 are hidden.
			Assert.Equal("NO", App.Text(Result + "/Answer_01/text"));
			Assert.Equal("66%", App.Text(Result + "/Answer_01/resultPerc"));
			Assert.Equal("SI", App.Text(Result + "/Answer_02/text"));
			Assert.Equal("1", App.Text(Result + "/Answer_02/resultNum"));
			Assert.False(App.Shown(Result + "/Answer_04"));
			// The first question has no previous button. Next shows question 2, whose options 10
			// and 1 got one vote each.
			Assert.False(App.Shown(Result + "/buttonPrev"));
			app.Click(Result + "/buttonNext", "OnClick_Next");
			Assert.Equal("Domanda 2", App.Text(Result + "/questionTitle"));
			Assert.Equal("1", ResultCount("10"));
			Assert.Equal("1", ResultCount("1"));
			app.Click(Result + "/buttonPrev", "OnClick_Prev");
			Assert.Equal("Domanda 1", App.Text(Result + "/questionTitle"));
			// Closing the results returns to the survey panel.
			app.Click(Result + "/buttonClose", "OnClick_Close");
			Assert.True(App.Menu.IsPanelActive(App.Menu.panelServerSurvey));

			app.Click(Survey + "/Question_1", "OnClick_Button");
			// Erasing asks for confirmation naming the selected question. After OK only Q01's
			// answers are gone, and Q02 keeps its 2.
			app.Click(Survey, "OnClickEraseAllData");
			Assert.Equal("Cancellare tutte le risposte alla domanda: | Domanda 1?", App.Text("Managers/PanelAlertConfirmEraseData/message").Replace("\n", " | "));
			app.Click("Managers/PanelAlertConfirmEraseData", "OnButton_OK");
			Assert.Equal("Cancellazione completata", App.Menu.panelAlertInfo.messageText);
			Assert.Equal("Voti ricevuti: 0", App.Text(Survey + "/questionResults"));
			Assert.Equal(2, App.DB.GetAnswersToQuestion("SURVEY_001", "Q02").Count);
		}
	}

	[Fact]
	public void OneQuestionAtATimeIsOpenOverSessionsAndClinicalCases()
	{
		using (App app = new App("server", "--port", App.FreePort().ToString()).ToMenu())
		{
			app.Click("Managers/PanelMain", "OnClick_SessioneInterattiva");
			Assert.True(App.Shown("Managers/PanelTitle/titleSessInt"));
			// OnClick_Button_01 picks the first session, titled MONITORAGGIO. Opening voting on
			// its Question_2 makes Question_002 the open question, with 0 votes so far.
			app.Click("Managers/PanelServerChooseSessInt", "OnClick_Button_01");
			Assert.Equal("SESSIONE INTERATTIVA - MONITORAGGIO", App.Text(Survey + "/questionTitle"));
			app.Click(Survey + "/Question_2", "OnClick_Button");
			app.Click(Survey + "/openVotationButton", "OnClickOpenVotations");
			Assert.Equal("Votazione Aperta - Voti ricevuti: 0", App.Text(Survey + "/questionResults"));
			Assert.Equal("Question_002", App.DB.questionOpenToVotations.QuestionID);

			app.Click(Survey, "OnClick_Home");
			app.Click("Managers/PanelMain", "OnClick_CasiClinici");
			Assert.True(App.Shown("Managers/PanelTitle/titleCC"));
			// In the third clinical case, Question_1 starts closed. Opening it moves the single
			// open question to CASO_CLINICO_03; closing it leaves none open and shows the open
			// button again.
			app.Click("Managers/PanelServerChooseCC", "OnClick_Button_03");
			Assert.True(App.Shown("Managers/PanelTitle/titleCC3"));
			app.Click(Survey + "/Question_1", "OnClick_Button");
			Assert.Equal("Votazione Chiusa - Voti ricevuti: 0", App.Text(Survey + "/questionResults"));
			app.Click(Survey + "/openVotationButton", "OnClickOpenVotations");
			Assert.Equal("CASO_CLINICO_03", App.DB.questionOpenToVotations.SurveyID);
			app.Click(Survey + "/closeVotationButton", "OnClickCloseVotations");
			Assert.Null(App.DB.questionOpenToVotations);
			Assert.True(App.Shown(Survey + "/openVotationButton"));
		}
	}
}
