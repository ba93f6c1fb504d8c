using UnityEngine;
using UnityEngine.UI;

public class CharButtonFly : MonoBehaviour
{
    public Image imageBg;
    public Transform contentLayer;
    public Text textChar;

    // Use this for initialization
    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    /// <summary>
    /// Only the inner content is scaled, so the background keeps its own scale.
    /// </summary>
    public void UpdateInfo(string charValue, Color color, float innerScale)
    {
        imageBg.color = color;
        textChar.text = charValue;

        contentLayer.localScale = innerScale * Vector3.one;
    }

}
