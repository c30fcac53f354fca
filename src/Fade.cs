/// <summary>
/// Direction for a scene fade.
/// </summary>
public enum Fade { In, Out }
