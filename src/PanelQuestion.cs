/*
 * Question panel shared by the survey flow and the single-question flow. SetQuestion, called
 * through the static OpenQuestion, stores the question, the return panel and the flow type, then
 * clears the selection and loads each answer row. Clicks on rows build a comma-separated
 * selection, and Confirm sends it. After the send dialog reports success,
 * OnClick_AnswerSubmittedCorrectly either chains to the next unanswered survey question or returns
 * to the saved panel.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * SPECIFICHE DI QUESTO PANNELLO
 * 
 * E' un singolo pannello che si comporta in maniera diversa a seconda di quali parametri gli sono passati
 * con OpenQuestion
 * 
 * L'idea è che i parametri cambiano via via che evolve la logica.
 * 
 * 
 */
 
public class PanelQuestion : MyMenuPanel
{	
	public const int TYPE_PART_OF_SURVEY = 0;
	
	public const int TYPE_SINGLE_QUESTION = 1;
	
	/// <summary>
	/// Holds either TYPE_PART_OF_SURVEY or TYPE_SINGLE_QUESTION; only the survey value chains on to
	/// another question.
	/// </summary>
	private int questionType;
	
	/// <summary>
	/// Selected answer IDs, comma-separated, for example "1,3"; empty means nothing is selected.
	/// </summary>
	private string answerSelected = string.Empty;
    
	private MySurveyQuestion question;
	
	/// <summary>
	/// Reopened by OnClick_Close, so SetQuestion must have set it before the panel closes.
	/// </summary>
	private MyMenuPanel panelToReturnTo;

	/// <summary>
	/// Pairs an answer ID set in the inspector with its row, which receives the question and that
	/// ID.
	/// </summary>
	[System.Serializable]
	public class RowAnswer
	{
		public string answerID;
		public PanelQuestion_RowAnswer goAnswer;
	}

	public Text questionTitle;
	public Text questionDesc;

	public GameObject buttonClose;
	public GameObject buttonConfirm;

	public RowAnswer[] answers;

	public override void Open()
	{
	}
		
	public override void Close()
	{
	}
	
	public MySurveyQuestion GetQuestion()
	{
		return question;
	}
	
    /// <summary>
    /// A non-null user answer shows an already-answered alert and returns false without opening
    /// anything; callers close their own panel only when it returns true.
    /// </summary>
    public static bool OpenQuestion(MyMenuPanel toReturnTo, MySurveyQuestion  question, int questionType, MySurveyAnswer userAnswer)
    {    	
		MySurveyAnswer answerFound = userAnswer;

    	if (answerFound == null)
    	{
			MyMenuManager.instance.panelQuestion.SetQuestion(toReturnTo, question, questionType);
			MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelQuestion);

			return true;
    	}
    	else
    	{
			MyMenuManager.instance.OpenAlert("Hai già risposto a questa domanda!");
			
			return false;
    	}    	
    }

	public void SetQuestion(MyMenuPanel toReturnTo, MySurveyQuestion question, int questionType)
	{
		this.panelToReturnTo = toReturnTo;
		
		this.questionType = questionType;
		// Cleared here so that a selection does not carry over to the next question.
		this.answerSelected = string.Empty;
		this.question = question;
		
		for (int a = 0; a < this.answers.Length; a++)
		{			
			this.answers[a].goAnswer.SetAnswer(this.question, this.answers[a].answerID);
		}
		
		this.questionTitle.text = question.QuestionTitle;
		this.questionDesc.text = this.question.QuestionTxt;
		
		this.buttonConfirm.SetActive(true);
		this.buttonClose.SetActive(true);
	}

	void Update()
	{
	}	
	
	/************************************************************************************/
	
	public bool IsThisAnswerSelected(string answerID)
	{
		// Whole IDs of the comma list are compared, so "1" does not match a selection of "10".
		return System.Array.IndexOf(this.answerSelected.Split(MySurveyAnswer.ANSWER_SEPARATOR), answerID) >= 0;
	}
	
	public string GetAnswerSelected()
	{
		return this.answerSelected;
	}
	
	public void OnClick_Confirm()
	{
		// A blank selection only raises an alert, and nothing is sent.
		if (MyUtils.IsStringBlank(answerSelected))
		{
			MyMenuManager.instance.OpenAlert("Selezionare una risposta prima di confermare");
			return;
		}
		else
		{
			// Sends the raw selection string, for example "1,3", with this question's survey and
			// question IDs.
			MyNetworkClientRequest.SendRequest_Answer(this.question.SurveyID, this.question.QuestionID, this.answerSelected);
		}			
	}
	
	public void OnClick_AnswerSubmittedCorrectly()
	{		
		if (this.questionType == TYPE_PART_OF_SURVEY)
		{
			
			MySurveyQuestion nextQuestion = MyMenuManager.instance.panelClientSurvey.GetFirstQuestionUnAnswered();
			
			if (nextQuestion != null)
			{
				// The next question reuses the original return panel and type, so a chain of
				// survey questions still ends back on the panel that started it.
				bool open = OpenQuestion(this.panelToReturnTo, nextQuestion, this.questionType, null);
				
				if (open == false)
				{
					OnClick_Close();
				}
			}
			else
			{
				OnClick_Close();
			}						
		}
		else
		{
			OnClick_Close();
		}
	}
	
	public void OnClick_Close()
	{
		MyMenuManager.instance.ClosePanel(this);
		MyMenuManager.instance.OpenPanel(this.panelToReturnTo);
	}
	
	public void OnClick_Answer(string answerID)
	{		
		ElaborateAnswerSelected(answerID);
	}
	
	/*****************************************************/
	
	private void RemoveThisAnswerFromSelected(string answerID)
	{
		// Rebuilds the list without any entry equal to answerID; for example, "1,3,5" minus "3"
		// gives "1,5", and removing the only entry gives an empty string.
		string[] ASelected = answerSelected.Split(MySurveyAnswer.ANSWER_SEPARATOR);
		string tToAdd = string.Empty;
		
		for (int a = 0; a < ASelected.Length; a++)
		{
			if (!ASelected[a].Equals(answerID))
			{
				if (MyUtils.IsStringBlank(tToAdd))
				{
					tToAdd = ASelected[a];
				}
				else
				{
					tToAdd += MySurveyAnswer.ANSWER_SEPARATOR + ASelected[a];
				}
			}
		}
		
		this.answerSelected = tToAdd;
	}
	
	private void AddThisAnswerToSelected(string answerID)
	{
		// The first ID is written bare, so the list never starts with a separator.
		if (MyUtils.IsStringBlank(answerSelected))
		{
			answerSelected = answerID;
		}
		else
		{
			answerSelected += MySurveyAnswer.ANSWER_SEPARATOR + answerID;
		}
	}
	
	private void ElaborateAnswerSelected(string answerID)
	{
		// Multi-choice questions toggle the clicked ID in the list, while any other type keeps at
		// most one ID.
		if (question.QuestionType.Equals(MySurveyQuestion.QUESTION_TYPE_MULTI))
		{
			if (IsThisAnswerSelected(answerID))
			{
				RemoveThisAnswerFromSelected(answerID);
			}
			else
			{
				AddThisAnswerToSelected(answerID);
			}
		}
		else
		{
			if (IsThisAnswerSelected(answerID))
			{
				// Clicking the selected answer again clears it: with "2" selected, a click on 2
				// gives "" and a click on 4 gives "4".
				answerSelected = string.Empty;
			}
			else
			{
				answerSelected = answerID;
			}
		}
	}

}
