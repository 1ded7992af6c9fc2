//  Stands in for the native share plugin: the phone's share sheet is printed, not shown.
using UnityEngine;

public static class ShareManager
{
    public static void ShowNativeSharePopupWithImage(string _title, string _message)
    {
        Debug.Log("[Share] " + _title + ": " + _message);
    }
}
