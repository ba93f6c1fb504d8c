/*
 * Names where a loaded level came from: nowhere, designed, or saved.
 */
using UnityEngine;

public enum LoadLevelResultType
{
    None,
    Designed,
    Saved
}
