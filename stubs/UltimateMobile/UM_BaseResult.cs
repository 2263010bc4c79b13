// Stand-in for Ultimate Mobile's result base: succeeded unless it carries an error.
public class UM_BaseResult
{
    public UM_BaseResult(UM_Error error)
    {
        Error = error;
    }

    public UM_Error Error { get; private set; }

    public bool IsSucceeded
    {
        get { return Error == null; }
    }
}

// Stand-in for Ultimate Mobile's error: a code and its description.
public class UM_Error
{
    public UM_Error(int code, string description)
    {
        Code = code;
        Description = description;
    }

    public int Code { get; private set; }
    public string Description { get; private set; }
}
