/// <summary>A quiz question's type (QUIZDATA.Type); no script here names a member.</summary>
public enum EQuizType
{
}
