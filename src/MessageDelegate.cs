/*
 * Handles Muneris messages: for each credits message it shows an alert and adds the credits, cast
 * to int, to a running total. The total is then added to the current save state's PremiumCoin and
 * the candy UI is refreshed.
 */
using UnityEngine;

internal class MessageDelegate : Muneris.MessageListener {

	
	public void OnMessagesFailed(string error)
	{
		UnityEngine.Debug.LogError("Failed to receive messages: "+ error);
	}
	
	public void OnMessagesReceived(Muneris.Message[] messages)
	{
        if (messages.Length == 0)
        {
            Debug.Log("ON MESSAGES RECEIVED: B");
            return;

        }
		int bonusPts = 0;
		foreach(var message in messages){
			if(message.getMessageType() == Muneris.MessageType.CREDITS){
				Muneris.DisplayAlert("Points", "You have received "+message.GetCredits()+" candies!", null, new string[] { "Okay" });
				// Example: messages worth 5 and 10 credits give a total of 15.
				bonusPts += (int) message.GetCredits();
				UnityEngine.Debug.Log("You have received "+ message.GetCredits() +" points!");
			}
		}
		try{
			// Any failure here, such as a missing save state, is only logged.
			AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.PremiumCoin += bonusPts;
            AppManager.GetInstance().OnCreditsReceivedChangeUI(InAppManager.Product.ProductType.CANDIES);
		}catch(System.Exception e){
			Debug.LogError("on messages received error: "+e);
		}
	}
}
