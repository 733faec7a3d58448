/// <summary>
/// Holds shared user-facing text; OPERATION_ERROR is the generic failed-operation message.
/// </summary>
public class MyStringValues
{
    public const string OPERATION_ERROR = "Si è verificato un errore durante l'operazione. Riprovare.";
}
