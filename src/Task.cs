/// <summary>
/// Parameterless delegate type returning void, usable for any deferred action.
/// </summary>
public delegate void Task();
