/// <summary>Answer states of an event challenge.</summary>
public static class STATE_USEPOINT
{
    public const byte SUCCESS = 0;
    public const byte RIGHT_ALL = 1;
    public const byte NOT_ENOUGH_BEAT = 2;
    public const byte END_EVENT = 3;
}
