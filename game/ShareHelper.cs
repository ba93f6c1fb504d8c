/*
 * Declares ShareHelper, a plain class with no members.
 */
using UnityEngine;

public class ShareHelper  {
}
