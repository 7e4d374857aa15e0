/*
 * Forwards a button click to the shared info dialog so it opens.
 */
using UnityEngine;

public class InfoButtonControl : MonoBehaviour {

    public void OnClick()
    {
        InfoDialog.Instance.ShowInfoDialog();
    }
}
