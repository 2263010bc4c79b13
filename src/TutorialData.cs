using System.Collections.Generic;

/// <summary>
/// A tutorial step: a touch guide pointing at what to tap, or a button guide read and closed with
/// its button. SaveID, when positive, is the step a restart resumes at once this one is done.
/// descript is the guide's text.
/// </summary>
public class TutorialData : TableRow
{
    public enum Type
    {
        TouchTutorial,
        ButtonTutorial,
    }

    public Type type;
    public int SaveID;

    public TutorialData(Dictionary<string, object> row) : base(row)
    {
        type = Enum<Type>("type");
        SaveID = Int("SaveID");
    }

    public string descript
    {
        get { return Text("descript"); }
    }
}
