// Stand-in for Stan's Android Native sign-in result: whether it succeeded and its result code.
public class GooglePlayConnectionResult
{
    public bool IsSuccess { get; set; }
    public int code { get; set; }
}
