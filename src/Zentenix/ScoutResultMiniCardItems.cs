/*
 * Holds inspector-set result slots for mini cards, each with parent, level-up and new-face
 * objects, a count reference and untyped info.
 */
using System;
using System.Collections.Generic;
using ProtocolService = Zentenix.ProtocolService;
using UnityEngine;

namespace Zentenix
{
    public class ScoutResultMiniCardItems : MonoBehaviourExtends
    {
        [Serializable]
        public class MiniCardResult
        {
            public GameObject parent;
            public GameObject levelUp;
            public GameObject newFace;
            public PropertyReference getNum;
            /// <summary>
            /// Not serialized, so it is assigned at runtime rather than in the inspector.
            /// </summary>
            [NonSerialized]
            public GameObject miniCard;
            public object info;
        }

        public List<MiniCardResult> miniCardResultList;
    }
}
