/// <summary>
/// Handler signature receiving a highlight state flag and a zWrite flag.
/// </summary>
public delegate void HighlightingEventHandler(bool state, bool zWrite);
