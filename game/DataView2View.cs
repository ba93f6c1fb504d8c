using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component; Start and Update do nothing.
/// </summary>
public class DataView2View : MonoBehaviour 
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
