/*
 * Popup positions for SetGravityForPopups, given explicit non-sequential numbers, so entries must
 * not be renumbered.
 */
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;

namespace GooglePlayGames.BasicApi {
    public enum Gravity {
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1
    }
}
