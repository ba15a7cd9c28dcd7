/// <summary>
/// Input a back action answers to: Back the back key, Empty a confirm click on an empty area,
/// Both either.
/// </summary>
public enum BackKeyCode
{
    Empty,
    Back,
    Both,
}
