/// <summary>
/// UIButton holding the Fadeable panel that SettingsManager.OnClick shows or hides by its
/// GameObject name.
/// </summary>
public class SettingsButton : UIButton
{
    #region Attributes
    #endregion

    #region Components
    public Fadeable component;
    #endregion
}
