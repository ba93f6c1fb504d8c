using UnityEngine;
 
 
/// <summary>
/// This behaviour does nothing yet.
/// </summary>
public class ExtraWordColletionItem : MonoBehaviour
{
    // Use this for initialization
    void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}
}
