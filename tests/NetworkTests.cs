/*
 * Most tests start an App that serves on a free port and then acts as its own client against it.
 * Until waits for each reply to land on a panel. One test instead points the client at a listener
 * that accepts but never answers, which drives the requests into their timeout path.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>
/// The five requests, sent by the client manager over TCP to the server app's manager and answered
/// from its database; both run in this process on the same managers.
/// </summary>
public class NetworkTests
{
	/// <summary>
	/// Starts the server app on the given port and moves it to the main panel, so requests can open
	/// their waiting panels over it.
	/// </summary>
	private static App StartServer(int port)
	{
		return new App("server", "--port", port.ToString()).ToMenu();
	}

	[Fact]
	public void PingSucceedsAndTheServerCountsTheClient()
	{
		int port = App.FreePort();
		using (App app = StartServer(port))
		{
			// The ping is sent from the client settings panel after one frame. Success shows on
			// the ping panel, sets connectionTestOk and makes the server count one connected
			// client.
			App.Menu.OpenPanel(App.Menu.panelClientSettings);
			app.Frames(1);
			MyNetworkClientRequest.SendRequest_Ping();
			app.Until(() => App.Text("Managers/PanelClient_Ping/message") == "Test Effettuato con successo");

			Assert.True(MyNetworkClientManager.instance.connectionTestOk);
			Assert.Equal(1, MyNetworkServerManager.instance.ConnectedClients());
		}
	}

	[Fact]
	public void RequestToAServerThatIsNotThereEndsInHandleError()
	{
		using (App app = StartServer(App.FreePort()))
		{
			App.Menu.OpenPanel(App.Menu.panelClientSettings);
			// Pointing the client at a second free port leaves nothing to connect to.
			// connectionTestOk is set true beforehand so the test shows that the failure clears
			// it.
			MyNetworkClientManager.instance.SetAddressPort(App.FreePort().ToString());
			MyNetworkClientManager.instance.connectionTestOk = true;
			MyNetworkClientRequest.SendRequest_Ping();
			app.Until(() => App.Text("Managers/PanelClient_Ping/message") == "Impossibile connettersi al server. Controllare l'indirizzo e riprovare");

			Assert.False(MyNetworkClientManager.instance.connectionTestOk);
		}
	}

	[Fact]
	public void RequestsWithNoReplyTimeOutOnTheirWaitingPanels()
	{
		// A loopback listener on port 0 takes a free port from the system and accepts a connection
		// without ever replying, so both requests below time out. Stop in finally frees the port
		// even when an assertion fails.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		silent.AcceptSocketAsync();
		try
		{
			using (App app = new App("client", "--port", ((IPEndPoint)silent.LocalEndpoint).Port.ToString()).ToMenu())
			{
				// Loads the demo questions and opens the first one as part of the survey, so
				// confirming sends an answer to the silent listener.
				MyDataManager.instance.InitClientDemoQuestionData();
				MySurveyQuestion question = MyDataManager.instance.jsonQuestionData[0];
				PanelQuestion.OpenQuestion(App.Menu.panelMain, question, PanelQuestion.TYPE_PART_OF_SURVEY, null);
				app.Click("Managers/PanelQuestion/Answer_01", "OnClick_Answer");
				app.Click("Managers/PanelQuestion/buttonConfirm", "OnClick_Confirm");
				MyNetworkClientRequest.SendRequest_AllQuestionsSurvey("SURVEY_001");
				// Both waiting panels must show their Ok buttons: the survey load panel has hidden
				// its spinner, and the answer panel reports a send error.
				app.Until(() => App.Shown("Managers/PanelClient_LoadCheckSurvey/buttonOk") && App.Shown("Managers/PanelClient_SendAnswer/buttonOk"));

				Assert.False(App.Shown("Managers/PanelClient_LoadCheckSurvey/waitingIcon"));
				Assert.StartsWith("Errore durante l'invio.", App.Text("Managers/PanelClient_SendAnswer/message"));
				// Dismissing the send error returns to the very same question object.
				app.Click("Managers/PanelClient_SendAnswer/buttonOk", "OnClick_Ok");
				Assert.True(App.Menu.IsPanelActive(App.Menu.panelQuestion));
				Assert.Same(question, App.Menu.panelQuestion.GetQuestion());
			}
		}
		finally
		{
			silent.Stop();
		}
	}

	[Fact]
	public void AllQuestionsFillTheClientDBAndCloseTheWaitingPanel()
	{
		using (App app = StartServer(App.FreePort()))
		{
			// The loading panel is up as soon as the request is sent. It closes once the client DB
			// holds all 23 questions from the server.
			MyNetworkClientRequest.SendRequest_AllQuestions();
			Assert.True(App.Menu.IsPanelActive(App.Menu.panelClient_LoadCheckQuestion));
			app.Until(() => MyClientDBManager.instance.allQuestions != null);

			Assert.Equal(23, MyClientDBManager.instance.allQuestions.Length);
			Assert.False(App.Menu.IsPanelActive(App.Menu.panelClient_LoadCheckQuestion));
		}
	}

	[Fact]
	public void SurveyComesWithThisDeviceAnswersAndIsBlankWhileClosed()
	{
		using (App app = StartServer(App.FreePort()))
		{
			// One answer is stored under this device's UUID and one under another id. The survey
			// panel counts only this device's answer, giving 1/4 and CONTINUA, and it replaces the
			// main panel.
			App.Answer("SURVEY_001", "Q01", MySystemManager.GetUUID(), "1");
			App.Answer("SURVEY_001", "Q02", "another device", "1");
			App.Menu.OpenPanel(App.Menu.panelMain);
			MyNetworkClientRequest.SendRequest_AllQuestionsSurvey("SURVEY_001");
			app.Until(() => App.Menu.IsPanelActive(App.Menu.panelClientSurvey));
			app.Frames(1);

			Assert.Equal("Risposte inviate 1/4", App.Text("Managers/PanelClientSurvey/summary"));
			Assert.Equal("CONTINUA", App.Text("Managers/PanelClientSurvey/buttonTitle"));
			Assert.False(App.Menu.IsPanelActive(App.Menu.panelMain));

			// Once survey voting is closed, the same request ends on the load panel's unavailable
			// message.
			App.DB.CloseVotationSurvey();
			MyNetworkClientRequest.SendRequest_AllQuestionsSurvey("SURVEY_001");
			app.Until(() => App.Text("Managers/PanelClient_LoadCheckSurvey/message") == "Survey attualmente non disponibile");
		}
	}

	[Fact]
	public void OpenQuestionIsBlankWhenNoneOpensOnceAndNotWhenAnswered()
	{
		using (App app = StartServer(App.FreePort()))
		{
			// With no question open, the check reports none available. The load panel is closed by
			// hand before the next request.
			MyMenuPanel cc = App.Menu.panelClientQuestionCC;
			App.Menu.OpenPanel(cc);
			MyNetworkClientRequest.SendRequest_CheckOpenQuestion(cc);
			app.Until(() => App.Text("Managers/PanelClient_LoadCheckQuestion/message") == "Nessuna domanda attualmente disponibile");
			App.Menu.ClosePanel(App.Menu.panelClient_LoadCheckQuestion);

			MySurveyQuestion open = App.DB.GetQuestionInSurvey("CASO_CLINICO_01", "Question_002");
			// Once Question_002 of the first clinical case is open for voting, the check shows it
			// on the question panel and closes the clinical-case panel.
			App.DB.OpenVotationForQuestion(open);
			MyNetworkClientRequest.SendRequest_CheckOpenQuestion(cc);
			app.Until(() => App.Menu.IsPanelActive(App.Menu.panelQuestion));
			Assert.Equal(open.QuestionTxt, App.Menu.panelQuestion.GetQuestion().QuestionTxt);
			Assert.False(App.Menu.IsPanelActive(cc));

			// After this device has answered, the check raises the already-answered alert and
			// leaves the question panel shut.
			App.Menu.panelQuestion.OnClick_Close();
			App.Answer("CASO_CLINICO_01", "Question_002", MySystemManager.GetUUID(), "2");
			MyNetworkClientRequest.SendRequest_CheckOpenQuestion(cc);
			app.Until(() => App.Menu.IsPanelActive(App.Menu.panelAlertInfo));
			Assert.Equal("Hai già risposto a questa domanda!", App.Menu.panelAlertInfo.messageText);
			Assert.False(App.Menu.IsPanelActive(App.Menu.panelQuestion));
		}
	}

	[Fact]
	public void AnswerIsStoredAndConfirmed()
	{
		using (App app = StartServer(App.FreePort()))
		{
			// Local answers are emptied first. The value 1,10 carries two option ids and is stored
			// exactly as sent.
			PanelClientSurvey.SetAnswers(new MySurveyAnswer[0]);
			MyNetworkClientRequest.SendRequest_Answer("SURVEY_001", "Q03", "1,10");
			app.Until(() => App.Text("Managers/PanelClient_SendAnswer/message") == "Risposta Inviata con successo");

			MySurveyAnswer stored = App.DB.GetAnswerByUser("SURVEY_001", "Q03", MySystemManager.GetUUID());
			Assert.Equal("1,10", stored.Value);
			// The confirmed answer counts as answered on the client, so Q01 is still the first
			// unanswered survey question. With Q03 as the only survey question, none is left
			// unanswered.
			Assert.Equal("Q01", App.Menu.panelClientSurvey.GetFirstQuestionUnAnswered().QuestionID);
			PanelClientSurvey.SURVEY_QUESTIONS = new[] { App.DB.GetQuestionInSurvey("SURVEY_001", "Q03") };
			Assert.Null(App.Menu.panelClientSurvey.GetFirstQuestionUnAnswered());
		}
	}

	[Fact]
	public void ABadPortIsRefusedAndTheServerStaysAsItWas()
	{
		int port = App.FreePort();
		using (App app = StartServer(port))
		{
			// StartServerCustom with port 0 is refused with an alert, and the running server stays
			// online.
			MyNetworkServerManager.instance.StartServerCustom("0");
			Assert.True(MyNetworkServerManager.instance.IsOnline());
			Assert.StartsWith("Porta non valida", App.Menu.panelAlertInfo.messageText);
			App.Menu.ClosePanel(App.Menu.panelAlertInfo);

			app.Click("Managers/PanelMain", "OnClick_OpenServerSettings");
			app.Click("Managers/PanelServerSettings/buttonStopServer", "OnClick_StopServer");
			Assert.StartsWith("SERVER OFFLINE", App.Text("Managers/PanelServerSettings/info"));
			// Host.Execute types into the port field. 80x is refused, the server stays offline and
			// portAddress keeps the last good port; typing that port back in restarts the server.
			Host.Execute("type Managers/PanelServerSettings/portAddress 80x");
			app.Click("Managers/PanelServerSettings/buttonStartServer", "OnClick_StartServer");

			Assert.Equal("Porta non valida: 80x", App.Text("Managers/PanelAlertInfo/message"));
			Assert.False(MyNetworkServerManager.instance.IsOnline());
			Assert.Equal(port.ToString(), MyNetworkServerManager.instance.portAddress);

			Host.Execute("type Managers/PanelServerSettings/portAddress " + port);
			app.Click("Managers/PanelServerSettings/buttonStartServer", "OnClick_StartServer");
			Assert.True(MyNetworkServerManager.instance.IsOnline());
		}
	}
}
