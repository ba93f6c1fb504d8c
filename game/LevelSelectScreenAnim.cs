using et;
using UnityEngine;

/// <summary>
/// Placeholder animation component with empty Unity callbacks.
/// </summary>
public class LevelSelectScreenAnim : MonoBehaviour {

    #region Unity default functions

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    #endregion

}
