/*
 * A serializable pair of a build category id and an integer newFlag.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BuildCategoryInfo
    {
        public Int32 categoryId;
        public Int32 newFlag;
    }
}
