using System;

/// <summary>
/// A component that can fail; whoever runs it hears of the failure through OnFailure.
/// </summary>
public class EventComponent_SuccessOrFailure : EventComponent
{
    public Action OnFailure;

    protected void Failure()
    {
        Dispose();
        if (OnFailure != null)
            OnFailure();
    }
}
