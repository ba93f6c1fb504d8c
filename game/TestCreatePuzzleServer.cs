/*
 * Holds only an InputField reference assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestCreatePuzzleServer : MonoBehaviour {

    public InputField inputField;
    
}
