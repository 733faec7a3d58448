/*
 * Server-side results view for one question. SetQuestion, called through the static OpenQuestion,
 * stores the question and its place in the survey, then tallies the stored answers into the rows.
 * Open then fills the texts and shows the prev and next buttons. Those buttons and Close hand
 * control back to the server survey panel. Open reads the question, so SetQuestion must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelQuestionResult : MyMenuPanel
{
	private int questionType = PanelQuestion.TYPE_SINGLE_QUESTION;
	/// <summary>
	/// Zero-based position among totalInSurvey questions, used only to decide which navigation
	/// buttons show.
	/// </summary>
	private int indexInSurvey = 0;
	private int totalInSurvey = 0;	
    
	private MySurveyQuestion question;
	
	[System.Serializable]
	public class RowAnswer
	{
		public string answerID;
		public PanelQuestionResult_RowAnswer goAnswer;
	}

	public Text questionTitle;
	public Text questionDesc;

	public GameObject buttonClose;
	public GameObject buttonNext;
	public GameObject buttonPrev;

	public RowAnswer[] answers;
	
	public override void Open()
	{
		questionTitle.text = question.QuestionTitle;
		questionDesc.text = question.QuestionTxt;
		
		// A single question has no prev or next navigation.
		if (this.questionType == PanelQuestion.TYPE_SINGLE_QUESTION)
		{
			buttonPrev.SetActive(false);
			buttonNext.SetActive(false);
		}
		else
		{			
			// For example, with 5 questions, index 4 hides Next, index 0 hides Prev, and index 2
			// shows both.
			if (this.indexInSurvey >= this.totalInSurvey - 1 || this.totalInSurvey == 1)
			{
				buttonNext.SetActive(false);
			}
			else
			{
				buttonNext.SetActive(true);
			}
			
			if (this.indexInSurvey <= 0 || this.totalInSurvey == 1)
			{
				buttonPrev.SetActive(false);
			}
			else
			{
				buttonPrev.SetActive(true);
			}
		}
	}
		
	public override void Close()
	{
	}
	
	public MySurveyQuestion GetQuestion()
	{
		return question;
	}
	
    public static void OpenQuestion(MySurveyQuestion question, int questionType, int indexInSurvey, int totalInSurvey)
    {    	
		MyMenuManager.instance.panelQuestionResult.SetQuestion(question, questionType, indexInSurvey, totalInSurvey);
		MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelQuestionResult);
    }

	public void SetQuestion(MySurveyQuestion question, int questionType, int indexInSurvey, int totalInSurvey)
	{		
		this.question = question;
		this.questionType = questionType;
		this.indexInSurvey = indexInSurvey;
		this.totalInSurvey = totalInSurvey;

		ElaborateAnswersResult();
	}
	
	private void ElaborateAnswersResult()
	{
		List<MySurveyAnswer> answers = MyServerDBManager.instance.GetAnswersToQuestion(question.SurveyID, question.QuestionID);
		
		List<OrderResults> ordResults = new List<OrderResults>();
	
		for (int a = 0; a < this.answers.Length; a++)
		{
			int votations = GetCountResultForAnswer(answers, this.answers[a].answerID);
			
			int perc = 0;
			
			// Guards the division, so an empty list gives 0 percent for every answer.
			if (answers == null || answers.Count == 0)
			{
				perc = 0;
			}
			else
			{
				// Truncated toward zero, so 3 votes out of 8 responses gives 37.5, shown as 37; a
				// multi-choice response counts toward each ID it holds, so the percentages can add
				// up to more than 100.
				perc = (int)((float)votations / answers.Count * 100f);	
			}
			
			OrderResults r = new OrderResults();
			r.answerID = this.answers[a].answerID;
			r.total = votations;
			r.perc = perc;
			
			ordResults.Add(r);
		}

		// Puts the most votes first; List.Sort is not stable, so tied answers may come out in any
		// order.
		ordResults.Sort(SortByVotations);
		
		// Rows are filled in rank order, so row a shows the a-th most voted answer rather than the
		// ID set on it in the inspector.
		for (int a = 0; a < ordResults.Count; a++)
		{
			this.answers[a].goAnswer.SetAnswer(this.question, ordResults[a].answerID, ordResults[a].total, ordResults[a].perc);												
		}
	}
	
	class OrderResults
	{
		public MySurveyAnswer answer;
		
		public string answerID;
		public int total;
		public int perc;
	}
	
	private static int SortByVotations(OrderResults p1, OrderResults p2)
	{
		// The arguments are reversed to sort in descending order.
		return (p2.total.CompareTo(p1.total));
	}
	
	private int GetCountResultForAnswer(List<MySurveyAnswer> allAnswers, string answerID)
	{				
		int total = 0;
		
		for (int x = 0; x < allAnswers.Count; x++)
		{
			MySurveyAnswer answer = allAnswers[x];
			
			// Whole IDs of the stored comma list are compared, so one response counts for each
			// answer it contains.
			if (Array.IndexOf(answer.Value.Split(MySurveyAnswer.ANSWER_SEPARATOR), answerID) >= 0)
			{
				total++;	
			}
		}
		
		return total;
	}

	public void OnClick_Next()
	{
		MyMenuManager.instance.ClosePanel(this);
		// The survey panel is given this question and picks its neighbour from it.
		MyMenuManager.instance.panelServerSurvey.OpenNext(this.question);
	}

	public void OnClick_Prev()
	{
		MyMenuManager.instance.ClosePanel(this);
		MyMenuManager.instance.panelServerSurvey.OpenPrev(this.question);
	}

	public void OnClick_Close()
	{
		// The survey panel is opened before this one is closed.
		MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelServerSurvey);
		MyMenuManager.instance.ClosePanel(this);
	}

}
