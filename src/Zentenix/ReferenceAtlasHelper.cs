/*
 * Component holding an atlas name and GUID; AtlasManager needs it on reference atlas prefabs and
 * loads its AtlasName.
 */
using UnityEngine;

namespace Zentenix
{
    public class ReferenceAtlasHelper : MonoBehaviourExtends
    {
        public string AtlasName;
        public string GUID;

        void Reset()
        {
        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
