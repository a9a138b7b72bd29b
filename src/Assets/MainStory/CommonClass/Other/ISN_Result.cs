public class ISN_Result {
    protected ISN_Error _Error;
    /// <summary>
    /// A result starts as success. Only the bool constructor with false, or SetError, makes it
    /// failed.
    /// </summary>
    protected bool _IsSucceeded = true;

    public ISN_Result( bool IsResultSucceeded ) {
        _IsSucceeded = IsResultSucceeded;
    }

    public ISN_Result( ISN_Error e ) {
        SetError( e );
    }

    public ISN_Result( string errorData ) {
        SetError( new ISN_Error( errorData ) );
    }

    /// <summary>
    /// Если оперейтион успешно заверши.
    /// </summary>
    public bool IsSucceeded {
        get {
            return _IsSucceeded;
        }
    }

    /// <summary>
    /// Если оперейтион зафейлен
    /// </summary>
    public bool IsFailed {
        get {
            return !_IsSucceeded;
        }
    }

    /// <summary>
    /// Ошибка возникшая во время операции.
    /// Не всегда выставленно, смотри флаг IsSucceeded
    /// </summary>
    public ISN_Error Error {
        get {
            return _Error;
        }
    }

    /// <summary>
    /// This always marks the result failed, even for a null error, and no member sets it back to
    /// success.
    /// </summary>
    public void SetError( ISN_Error e ) {
        _Error = e;
        _IsSucceeded = false;
    }

}
