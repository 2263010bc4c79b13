// Stand-in for NGUI's EventDelegate: only its Callback delegate type, which tweens call back.
public class EventDelegate
{
    public delegate void Callback();
}
