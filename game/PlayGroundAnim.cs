using et;
using UnityEngine;

/// <summary>
/// Empty placeholder animation component.
/// </summary>
public class PlayGroundAnim : MonoBehaviour {

    #region Unity default functions

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    #endregion

    #region public function
    #endregion

    #region private function

    #endregion
}
