/*
 * Tags for rewarded videos; only none, value zero, is defined.
 */
using UnityEngine;

public enum RewardVideoTags
{
	none = 0,
}
