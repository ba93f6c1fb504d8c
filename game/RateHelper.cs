/*
 * Declares RateHelper, a plain class that has no members.
 */
using SelbeRix.Ads;
using UnityEngine;
using UnityEngine.UI;

public class RateHelper  {
}
