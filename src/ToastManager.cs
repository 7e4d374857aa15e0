using UnityEngine;

public class ToastManager {
	private string toastString;
	private AndroidJavaObject currentActivity;
	
	/// <summary>
	/// Does nothing on platforms other than Android.
	/// </summary>
	public void ShowToastMessage(string message)
	{
		if(Application.platform == RuntimePlatform.Android) {
			showToastOnUiThread(message);
		} 
	}
	
	private void showToastOnUiThread(string toastString) 
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// Stored in fields because the runnable takes no arguments and reads them later on the UI
		// thread.
		this.toastString = toastString;
		// Android toasts must be created on the UI thread, so the work is posted to the activity.
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
	}
	
	private void showToast() 
	{
		Debug.Log("Running on UI thread");
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
		AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_LONG"));
		toast.Call("show");
	}
}
