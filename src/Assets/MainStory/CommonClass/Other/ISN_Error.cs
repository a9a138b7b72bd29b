/// <summary>
/// Error value pairing an integer code with a description, both read-only after construction. The
/// string constructor stores nothing, leaving code 0 and description null.
/// </summary>
public class ISN_Error
{
    protected int _Code;
    protected string _Description;

    public ISN_Error( int code, string description ) {
        _Code = code;
        _Description = description;
    }

    public ISN_Error( string errorData ) {
    }

    public int Code {
        get {
            return _Code;
        }
    }

    public string Description {
        get {
            return _Description;
        }
    }


}
