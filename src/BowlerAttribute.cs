/*
 * Defines the bowler kinds and the speed, swing, spin and accuracy values that BowlerManager fills
 * in and exposes as CurrentBowler.
 */
using UnityEngine;

public class BowlerAttribute {
    public enum BOWLER_TYPE {
        FAST,
        OFF_SPIN,
    }

    public struct _BowlerProfile {
        public BOWLER_TYPE type;
        public float speed;
        public float swing;
        public float spin;
        public float accuracy;
    }
}
