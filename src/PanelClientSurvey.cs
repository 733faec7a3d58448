/*
 * Client survey entry panel. Answers already sent live in a static list that SetAnswers replaces
 * and AddAnswers extends. The static question array must be filled before Open, which counts the
 * answered questions to build the summary and the button label. Continue hands the first
 * unanswered question to PanelQuestion, which later calls GetFirstQuestionUnAnswered again to
 * chain to the next question.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelClientSurvey : MyMenuPanel
{	
	/// <summary>
	/// Shared by every instance and matched to questions by survey and question ID, so its order
	/// does not matter.
	/// </summary>
	static List<MySurveyAnswer> SURVEY_ANSWERS = new List<MySurveyAnswer>();
	
	public static MySurveyQuestion[] SURVEY_QUESTIONS;
	
	public Text summary;
	
	public Text buttonTitle;
	
	private int totalAnswers = 0;

	public static void SetAnswers(MySurveyAnswer[] answers)
	{
		// A fresh list replaces the old one, then it is filled in array order.
		SURVEY_ANSWERS = new List<MySurveyAnswer>();
		
		for (int a = 0; a < answers.Length; a++)
		{
			SURVEY_ANSWERS.Add(answers[a]);
		}
	}
	
	public static void AddAnswers(MySurveyAnswer answer)
	{
		SURVEY_ANSWERS.Add(answer);
	}

	public override void Open()
	{
		this.totalAnswers = GetTotalAnsweredQuestions();
		
		
		// For example, 2 answered out of 5 questions gives "Risposte inviate 2/5".
		this.summary.text = "Risposte inviate " + this.totalAnswers + "/" + SURVEY_QUESTIONS.Length;
		
		if (totalAnswers > 0)
		{
			this.buttonTitle.text = "CONTINUA";
		}
		else
		{
			this.buttonTitle.text = "INIZIA";
		}

		// Runs after the label above, so a finished survey overrides it; with an empty question
		// array 0 equals 0 and the survey shows as completed.
		if (totalAnswers == SURVEY_QUESTIONS.Length)
		{
			this.buttonTitle.text = "SURVEY\nCOMPLETATA";
		}
	}
		
	public override void Close()
	{
	}
	
	public void OnClick_Continue()
	{			
		// Uses the count cached by the last Open rather than a fresh count.
		if (totalAnswers == SURVEY_QUESTIONS.Length)
		{
			OnClick_Home();
		}
		else
		{
			MySurveyQuestion question = GetFirstQuestionUnAnswered();
			// A null user answer is passed, so OpenQuestion takes its opening branch; this panel
			// closes only when it reports true.
			bool open = PanelQuestion.OpenQuestion(this, question, PanelQuestion.TYPE_PART_OF_SURVEY, null);
			
			if (open == true)
			{
				MyMenuManager.instance.ClosePanel(this);
			}				
		}
	}
	
	/*********************************************************************/
	
	private MySurveyAnswer GetAnswer(string surveyID, string questionID)
	{		
		// Linear scan that returns the first answer whose survey ID and question ID both match, or
		// null when none does.
		for (int c = 0; c < SURVEY_ANSWERS.Count; c++)
		{
			MySurveyAnswer answer = SURVEY_ANSWERS[c];
			
			if (answer.SurveyID.Equals(surveyID) && answer.QuestionID.Equals(questionID))
			{
				return answer;
			}
		}
		
		return null;
	}

	private int GetTotalAnsweredQuestions()
	{
		int tAnswers = 0;

		for (int a = 0; a < SURVEY_QUESTIONS.Length; a++)
		{
			MySurveyQuestion question = SURVEY_QUESTIONS [a];
						
			MySurveyAnswer answerFound = GetAnswer(question.SurveyID, question.QuestionID);
			
			if (answerFound != null)
			{					
				tAnswers ++;								
			}
		}
		
		return tAnswers;
	}
	
	public MySurveyQuestion GetFirstQuestionUnAnswered()
	{		
		// Questions are tried in array order, so the earliest unanswered one wins; null means
		// every question has an answer.
		for (int a = 0; a < SURVEY_QUESTIONS.Length; a++)
		{
			MySurveyQuestion question = SURVEY_QUESTIONS [a];
			
			MySurveyAnswer answerFound = GetAnswer(question.SurveyID, question.QuestionID);
			
			if (answerFound == null)
			{					
				return question;					
			}
		}
		
		return null;
	}

	public void OnClick_Home()
	{
		MyMenuManager.instance.ClosePanel(this);
		MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelMain);
	}


}
