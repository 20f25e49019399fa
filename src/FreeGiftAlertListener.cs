/// <summary>
/// Muneris alert listener that does nothing when the alert closes.
/// </summary>
internal class FreeGiftAlertListener : Muneris.AlertListener {

    public void OnAlertClosed(string option)
    {
    }
}
