/*
 * An empty view component; all of its behaviour comes from ViewBase.
 */
using UnityEngine;

public class RewardLine_pre : ViewBase {
}
