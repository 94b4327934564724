/*
 * At Start, reads a serial number through an Android Java object and calls Application.Quit unless
 * it equals one of the strings in deviceSerial; an empty list therefore always quits.
 */
using UnityEngine;

public class getSerialGroup : MonoBehaviour
{
    public string[] deviceSerial;
    private AndroidJavaObject jo;
    private bool found;
    // Start is called before the first frame update
    void Start()
    {
         AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
        
        jo = new AndroidJavaObject("taltezo.com.gun.bluegun");
        string serial = jo.Call<string>("getSerialNumber");
       

        foreach (var device in deviceSerial)
        {
            // The comparison is exact and case-sensitive, and found stays true once any entry
            // matches.
            if(serial==device){
                found=true;
            }
        }
        if(!found){
            Application.Quit();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
   
}
