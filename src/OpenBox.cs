using UnityEngine;

public class OpenBox : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Called from the box-opening animation; BoxRwdPopup listens for this broadcast.
    /// </summary>
    public void OpenBoxFinish()
    {
        GameEventCenter.Broadcast(Event_Type.OpenBox);
    }
}
