/// <summary>
/// A second pop-up dialog, laid out apart from PopUpDialog, for the eSports passes and join errors.
/// </summary>
public class PopUpDialog2 : MessageDialog<PopUpDialog2>
{
}
