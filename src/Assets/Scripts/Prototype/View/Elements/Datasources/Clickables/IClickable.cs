/// <summary>
/// Something the player can click, highlight, switch on or off and reset.
/// </summary>
public interface IClickable {
    void Click();
    void Highlight(bool force = false);
    void UnHighlight();
    void Switch(bool enabled);
    void ResetState();
}
