/// <summary>
/// One exchange with the game server: its handlers live in m_PacketListner until Dispose.
/// </summary>
public class EventComponent
{
    protected PacketListener m_PacketListner = new PacketListener();

    /// <summary>Starts the component.</summary>
    public void Execute()
    {
        OnComponent();
    }

    protected virtual void OnComponent()
    {
    }

    public virtual void Dispose()
    {
        m_PacketListner.RemoveAll();
    }
}
