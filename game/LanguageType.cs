/*
 * Names the supported languages by short code: en, fr, ge.
 */
using UnityEngine;


public enum LanguageType
{
    en,
    fr,
    ge,
}
