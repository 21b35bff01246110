/// <summary>Answer states of an event information request.</summary>
public static class STATE_CHANGEDAY
{
    public const byte SUCCESS = 0;
}
