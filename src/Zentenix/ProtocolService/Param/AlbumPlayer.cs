/*
 * A serializable entry pairing a cardId with its rarity and an overlap count.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class AlbumPlayer
    {
        public Int32 cardId;
        public Int32 rarity;
        public Int32 overlapCount;
    }
}
