/*
 * A test screen that calls methods on the current Android activity through JNI. Start fetches the
 * activity. OnGUI draws a result text field and three buttons that call the SDK's init, pay and
 * version methods. The three private callbacks overwrite the field with a labelled result.
 */
using UnityEngine;

public class test : MonoBehaviour {

	private AndroidJavaClass jc;
	private AndroidJavaObject jo;

	//把需要展示的结果赋值给这个文本框
	private string stringToEdit = "there is show the result...";


	// Use this for initialization
	void Start () {
		jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)){  
			//当点击手机的返回键或Home键退出时，要先把游戏SDK销毁，否则程序可能会挂掉。
			jo.Call("removeInterstitial");
			Application.Quit();
		}

	}

	//按钮响应的一些操作
	void OnGUI(){
		int posx = 15;
		int posy = 5;
		int stepy = 20;
		int height = 60;
		int width = 280;
		// The buttons are stacked down the screen. The text field sits at y 85, init at 315, pay
		// at 435 and get version at 575, each 280 wide and 60 tall.
		posy+=height+stepy;

		//文本框，用来展示调用Java的结果
		stringToEdit=GUI.TextField(new Rect(posx,posy,width,200),stringToEdit);
		posy+=height+stepy;
		posy+=150;
		
		GUI.skin.button.fontSize=36;
		//初始化游戏SDK
		if(GUI.Button(new Rect(posx,posy,width,height),"init")){
			// The numeric and string arguments are passed to initSDK exactly as written.
			jo.Call("initSDK",new object[]{1000001,"1000001"});
		}
		posy+=height+stepy*3;

		//进行联网计费
		if(GUI.Button(new Rect(posx,posy,width,height),"pay")){
			jo.Call("unipay");
		}
		posy+=height+stepy*4;

		//获取SDK版本号
		if(GUI.Button(new Rect(posx,posy,width,height),"get version")){
			jo.Call("getSdkVersion");
		}

	}
	
	private void initcallback(string message){
		stringToEdit = "init resultcode is : " + message;
	}
	
	private void unipaycallback(string message){
		stringToEdit = "unipay resultcode is : " + message;
	}
	
	private void getverionscallback(string message){
		stringToEdit = "current sdk version is : " + message;
	}

}
