using et;
using UnityEngine;

/// <summary>
/// Placeholder animation component; every method body is empty.
/// </summary>
public class HomeScreenAnim : MonoBehaviour {



    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    #region public functions
    public void PlayAnimByName(string p_strName) {

    }
    #endregion

    #region private functions
    void PlayAnimOnExit() {
    }

    void PlayAnimOnEnter() {

    }

    #endregion
}
