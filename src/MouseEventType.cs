/// <summary>
/// Byte-sized mouse event states with fixed values 0 through 6.
/// </summary>
public enum MouseEventType : byte {
    IsClicked = 0,
    IsNotClicked = 1,
    IsHover = 2,
    IsNotHover = 3,
    IsDragged = 4,
    IsNotDragged = 5,
    IsNotValidTrigger = 6
}
