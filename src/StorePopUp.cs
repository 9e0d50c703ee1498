/*
 * Popup that shows the integer given to Init in its id label and hides itself from the close
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorePopUp : PopupWindowContainer
{
    [SerializeField] Text id;
    public void Init(int i) {
        id.text = string.Format("{0}", i);
    }
    public void OnClickClose() {
        Popup.Hide();
    }
}
