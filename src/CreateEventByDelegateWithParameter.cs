/// <summary>
/// Handler type of GameData's change events.
/// </summary>
public delegate void CreateEventByDelegateWithParameter<T>(T value);
