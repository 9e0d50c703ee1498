/*
 * Declares a popup type that adds nothing to PopupWindowContainer.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropsWarnPopup : PopupWindowContainer {

}
