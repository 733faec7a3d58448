-- Schema of the server's database, run once when the database file is made.
-- No keys: an answer's or a permission's ObjectID repeats in every period (DateTimeID).
CREATE TABLE SURVEY_QUESTION (
    ObjectID TEXT,
    Updated DATETIME,
    Created DATETIME,
    SurveyID TEXT,
    QuestionID TEXT,
    QuestionType TEXT,
    QuestionTxt TEXT,
    Answer_01 TEXT,
    Answer_02 TEXT,
    Answer_03 TEXT,
    Answer_04 TEXT,
    Answer_05 TEXT,
    Answer_06 TEXT,
    Answer_07 TEXT,
    Answer_08 TEXT,
    Answer_09 TEXT,
    Answer_10 TEXT,
    Status TEXT
);

CREATE TABLE SURVEY_ANSWER (
    ObjectID TEXT,
    Updated DATETIME,
    Created DATETIME,
    DateTimeID TEXT,
    SurveyID TEXT,
    QuestionID TEXT,
    UserID TEXT,
    Value TEXT,
    Status TEXT
);

CREATE TABLE SURVEY_PERMISSION (
    ObjectID TEXT,
    Updated DATETIME,
    Created DATETIME,
    DateTimeID TEXT,
    SurveyID TEXT,
    QuestionID TEXT,
    PermissionType TEXT,
    Status TEXT
);
