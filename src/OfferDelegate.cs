/*
 * Combines Muneris takeover, message and offer callbacks. Takeover events only log, and a takeover
 * is always allowed. Received credits messages get one alert each, and their credits are summed,
 * added to the current save state's PremiumCoin and followed by a candy UI refresh.
 */
using UnityEngine;

internal class OfferDelegate : Muneris.TakeoverListener, Muneris.MessageListener, Muneris.OfferListener
{
    public void DidFailedToLoadTakeover ()
    {
        UnityEngine.Debug.LogError("Takeover load has failed");
    }
    
    public void DidFinishedLoadingTakeover ()
    {
        UnityEngine.Debug.Log("Takeover has finished loading");
    }
    
    public void OnDismissTakeover ()
    {
        UnityEngine.Debug.Log("Takeover has been dismissed");
    }
    
    public bool ShouldShowTakeover ()
    {
        return true;
    }
    

    public void OnMessagesFailed(string error)
    {
        Debug.LogError (error);
    }
    
    public void OnMessagesReceived(Muneris.Message[] messages)
    {
        // An empty batch returns before any state or UI change.
        if (messages.Length == 0) {
			return;
		}
		int bonusPts = 0;
        foreach(var message in messages){
             if(message.getMessageType() == Muneris.MessageType.CREDITS){
				Muneris.DisplayAlert("Points", "You have received "+message.GetCredits()+" candies!", null, new string[] { "Okay" });
				// Credits are cast to int before summing, so any fraction is dropped.
				bonusPts += (int) message.GetCredits();
				UnityEngine.Debug.Log("You have received "+ message.GetCredits() +" points!");
             }
        }
		try{
            // If this throws, the error is only logged.
            AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.PremiumCoin += bonusPts;
            AppManager.GetInstance().OnCreditsReceivedChangeUI(InAppManager.Product.ProductType.CANDIES);
		}catch(System.Exception e){
			Debug.LogError("on messages received error: "+e);
		}
    }
}
