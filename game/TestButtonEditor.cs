/*
 * Button subclass with inspector fields that draws an OnGUI button logging aEnum when pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestButtonEditor : Button {

    public Text aText;

    public Image aImage;

    public GameObject aGameObject;
    public SpriteMeshType aEnum;
    private void OnGUI()
    {
        if (GUILayout.Button("11"))
        {
            Debug.Log(this.aEnum);
        }
    }
}
