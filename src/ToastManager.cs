using UnityEngine;

public class ToastManager {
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
		// The runnable captures this call's message, so a toast posted before it runs keeps its own.
		// Android toasts must be created on the UI thread, so the work is posted to the activity.
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => showToast(toastString)));
	}
	
	private void showToast(string toastString) 
	{
		Debug.Log("Running on UI thread");
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
		AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_LONG"));
		toast.Call("show");
	}
}
