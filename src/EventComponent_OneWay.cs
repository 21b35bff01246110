/// <summary>
/// A component that sends nothing of its own accord: it handles what the server pushes, from its
/// construction until Dispose.
/// </summary>
public class EventComponent_OneWay : EventComponent
{
}
