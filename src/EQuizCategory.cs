/// <summary>A quiz question's category (QUIZDATA.category); no script here names a member.</summary>
public enum EQuizCategory
{
}
