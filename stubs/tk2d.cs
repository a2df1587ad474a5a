// Small replacements for 2D Toolkit's tk2dButton and tk2dTextMesh, with only what the game uses.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageNameTU = "";

    // A press sends the message to the target; an empty message does nothing.
    public void Press()
    {
        if (!string.IsNullOrEmpty(messageNameTU)) targetObject.SendMessage(messageNameTU);
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
