/// <summary>
/// Load-game panel that uses the shared MainMenuPanel behaviour unchanged.
/// </summary>
public class LoadPanel : MainMenuPanel
{
}
